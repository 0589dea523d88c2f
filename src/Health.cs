/*
 * Ability holding hit points. Damage subtracts, stamps lastDamage with real time, and on reaching
 * zero clamps to 0 and raises Death once; later hits are ignored.
 */
using System;
using UnityEngine;

public class Health : Ability
{
    public float health = 100;
    public float lastDamage;

    public event Action<Health, string> Death;

    public void Damage(float amount, string source)
    {
        if (health <= 0)
        {
            return;
        }
        health -= amount;
        lastDamage = Time.realtimeSinceStartup;
        if (health <= 0)
        {
            health = 0;
            if (Death != null)
                Death(this, source);
        }
    }
}
