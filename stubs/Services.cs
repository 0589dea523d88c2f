// Stand-ins of the analytics and ad services: they log what they would send or show.
using UnityEngine;

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    public void pSetEventKeyVal(string key, string value)
    {
        Debug.Log("Analytics event " + key + ": " + value);
    }
}

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement)
    {
        Debug.Log("Ad requested: " + placement);
    }
}
