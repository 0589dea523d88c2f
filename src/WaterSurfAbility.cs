/*
 * Passive ability that makes an animal float on water. On each Act it casts rays down from above
 * the animal and looks for a collider on the "Water" layer. If the surface reaches within
 * amplitude of the animal, the ability activates: it stops rotate-to-ground, applies a speed
 * multiplier, deactivates the listed abilities and turns off gravity. It then levels the pitch and
 * moves the animal to the surface with a sine bob. Leaving the water, or the ability being
 * deactivated, undoes these changes.
 */
using UnityEngine;
using System.Linq;

public class WaterSurfAbility : PassiveAbility
{
    public LayerMask layerMask;
    public float speedMultiplier = 0.3f;
    public Ability[] abilitiesToDeactivate;
    public float sinSpeed = 1.0f;
    public float amplitude = 0.15f;

    /// <summary>
    /// NameToLayer gives -1 when no "Water" layer exists, and then no hit ever matches.
    /// </summary>
    private int waterLayer;
    private float time;
    private MoveAbility move;
    private bool rotateToGround;
    /// <summary>
    /// Guards Activate and Deactivate so multipliers and deactivators are applied only once per
    /// change.
    /// </summary>
    private bool activated = false;
    private float lastSinValue;

    /// <summary>
    /// Lets path finding use "water" tagged areas and saves rotateToGround so it can be restored
    /// later. Without a MoveAbility the ability deactivates itself, because Activate relies on
    /// move.
    /// </summary>
    public override void AbilityStart()
    {
        base.AbilityStart();
        waterLayer = LayerMask.NameToLayer("Water");
        PathFindAbility path = GetAbility<PathFindAbility>();
        if(path != null)
        {
            path.SetTagAvailability("water", true);
        }
        move = GetAbility<MoveAbility>();
        if(move != null)
        {
            rotateToGround = move.rotateToGround;
        }
        else
        {
            AddDeactivator(this);
        }
    }

    public override void Act()
    {
        base.Act();
        // Bob height scales with the animal's vertical scale; for example, 0.15 × 2 = 0.3.
        var amplitude = this.amplitude * animal.animalTransform.localScale.y;
        // The ray starts 10 units above and ends 2 × amplitude below the animal; with amplitude
        // 0.3 it is 10.6 long and reaches 0.6 below.
        var hits = Physics.RaycastAll(transform.position + Vector3.up * 10, Vector3.down, 10 + amplitude * 2, layerMask, QueryTriggerInteraction.Collide).ToList();
        if(hits.Exists(o=>o.collider.gameObject.layer == waterLayer)) 
        { 
            RaycastHit hit = hits.Find(o => o.collider.gameObject.layer == waterLayer);
            if (hit.point.y + amplitude >= transform.position.y)
            {
                if (!activated)
                {
                    Activate();
                }
                Vector3 angles = animal.animalTransform.eulerAngles;
                // Euler x lies in 0–360, so it is shifted to −180–180 before lerping; 350 becomes
                // −10 and levels out the short way.
                if (angles.x > 180)
                {
                    angles.x -= 360;
                }
                animal.animalTransform.rotation = Quaternion.Euler(Vector3.Lerp(angles, animal.animalTransform.eulerAngles.YZ(), refreshTime));
                if (animal.cc != null)
                {
                    // Example: surface 5, animal at 4.8, amplitude 0.3, sine 0.5, giving 0.2 +
                    // 0.15 = 0.35 up. A CharacterController is used when present, otherwise
                    // Translate.
                    animal.cc.Move((hit.point.y - transform.position.y + amplitude * Mathf.Sin(Time.time * sinSpeed)) * Vector3.up);
                }
                else
                {
                    animal.animalTransform.Translate((hit.point.y - transform.position.y + amplitude * Mathf.Sin(Time.time * sinSpeed)) * Vector3.up);
                }
            }
            else
            {
                if (activated)
                {
                    Deactivate();
                }
            }
        }
        else
        {
            if (activated)
            {
                Deactivate();
            }
        }
    }

    private void Activate()
    {
        if (!activated)
        {
            move.rotateToGround = false;
            move.AddMultiplier(this, speedMultiplier);
            foreach (var ability in abilitiesToDeactivate)
            {
                ability.AddDeactivator(this);
            }
            activated = true;
            animal.useGravity = false;
            if (abilityStartAction != null)
                abilityStartAction(this);
        }
    }

    private void Deactivate()
    {
        if (activated)
        {
            move.rotateToGround = rotateToGround;
            // Resets this source's multiplier to 1 rather than removing it.
            move.AddMultiplier(this, 1.0f);
            foreach (var ability in abilitiesToDeactivate)
            {
                ability.RemoveDeactivator(this);
            }
            // Gravity comes back only if movement is active.
            if (move.active)
            {
                animal.useGravity = true;
            }
            activated = false;
            if (abilityEndAction != null)
                abilityEndAction(this);
        }
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        Deactivate();
    }
}
