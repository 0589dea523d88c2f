/*
 * Publishes the last awoken instance through Instance, giving others its mapMark object.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    public static GamePrefabs Instance;

    public GameObject mapMark;

    void Awake()
    {
        Instance = this;
    }
}
