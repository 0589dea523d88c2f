/*
 * Places a map marker for this home at Start, through the legend controller when both map
 * singletons exist, otherwise by spawning the shared mark prefab directly, and not at all without
 * a map controller.
 */
using UnityEngine;

public class Home : MonoBehaviour
{
    public Transform playerPoint;
    public Transform femalePoint;

    void Start()
    {
        CreateMapMark();
    }

    private void CreateMapMark()
    {
        if (MapLegendController.Instance != null && MapController.Instance != null)
        {
            MapLegendController.Instance.CreateMapMark(LegendPointType.Home, transform, MapController.Instance.cameraHeight - 5);
            return;
        }
        if (MapController.Instance == null)
            return;

        var prefab = GamePrefabs.Instance.mapMark;
        // The fallback mark is parented to the home, lifted to cameraHeight - 5 (height 50 gives y
        // 45, as on the legend path) and tinted magenta.
        var mark = Instantiate(prefab, transform.position.XZ(MapController.Instance.cameraHeight), prefab.transform.rotation);
        mark.transform.SetParent(transform);
        mark.transform.position = new Vector3(mark.transform.position.x, MapController.Instance.cameraHeight - 5, mark.transform.position.z);
        mark.GetComponentInChildren<Renderer>().material.color = Color.magenta;
    }
}
