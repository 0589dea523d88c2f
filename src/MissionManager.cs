/*
 * Publishes the last awoken instance through Instance, with a missionMode flag.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance;

    public bool missionMode;

    void Awake()
    {
        Instance = this;
    }
}
