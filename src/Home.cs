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

        // Places the mark 5 units below the map camera height, the same offset the legend path
        // uses.
        var mark = GamePrefabs.Instance.mapMark;
        var prefab = Instantiate(mark, transform.position.XZ(MapController.Instance.cameraHeight), mark.transform.rotation);
        prefab.transform.SetParent(transform);
        prefab.transform.position = new Vector3(prefab.transform.position.x, MapController.Instance.cameraHeight - 5, prefab.transform.position.z);
        // Reading material gives this renderer its own copy, so the magenta tint leaves the
        // prefab's shared material unchanged.
        prefab.GetComponentInChildren<Renderer>().material.color = Color.magenta;
    }
}
