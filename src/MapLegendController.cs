/*
 * Places map marks: CreateMapMark copies the mapMark object of GamePrefabs.Instance at the
 * target's x and z and the given height, parents it to the target and names it after the legend
 * type.
 */
using UnityEngine;

public enum LegendPointType
{
    Home
}

public class MapLegendController : MonoBehaviour
{
    public static MapLegendController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void CreateMapMark(LegendPointType type, Transform target, float height)
    {
        var prefab = GamePrefabs.Instance.mapMark;
        var mark = Instantiate(prefab, target.position.XZ(height), prefab.transform.rotation);
        mark.transform.SetParent(target);
        mark.name = type.ToString();
    }
}
