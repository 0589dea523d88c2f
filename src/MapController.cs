/*
 * Publishes the last awoken instance through Instance, with a cameraHeight setting.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public static MapController Instance;

    public float cameraHeight = 50;

    void Awake()
    {
        Instance = this;
    }
}
