/*
 * Each frame moves the animal along its facing by the Forward axis times speed, frame time and
 * every registered multiplier, through the CharacterController when there is one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MoveAbility : Ability
{
    public float speed = 4;
    public bool rotateToGround = true;

    private Dictionary<object, float> multipliers = new Dictionary<object, float>();

    public void AddMultiplier(object source, float multiplier)
    {
        // One factor per source, and a repeat call replaces it. Axis 1, speed 4, 0.02 s and factor
        // 0.5 give a step of 0.04.
        multipliers[source] = multiplier;
    }

    private void Update()
    {
        var distance = CrossPlatformInputManager.GetAxis("Forward") * speed * Time.deltaTime;
        foreach (var multiplier in multipliers.Values)
        {
            distance *= multiplier;
        }
        if (animal.cc != null)
        {
            animal.cc.Move(animal.animalTransform.forward * distance);
        }
        else
        {
            animal.animalTransform.Translate(Vector3.forward * distance);
        }
    }
}
