/*
 * While active, calls Act at most once per refreshTime seconds, the first time on its first
 * Update.
 */
using UnityEngine;

public class PassiveAbility : Ability
{
    public float refreshTime = 0.1f;

    private float nextActTime;

    private void Update()
    {
        if (active && Time.time >= nextActTime)
        {
            nextActTime = Time.time + refreshTime;
            Act();
        }
    }
}
