/*
 * Drives particle effects from ability events. On Awake in the scene named "game", each configured
 * ability and particle pair is stopped, given a loop setting by its effect type, hooked to the
 * ability's start and end actions, and then hidden. The handlers later find the pair by ability
 * and show, play, stop or hide its particle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EffectsController : MonoBehaviour
{
    public List<EffectsAbility> abilities;

    void Awake()
    {
        if (abilities.Count > 0)
        {
            // Wiring happens only when the active scene name equals "game" ignoring case; in any
            // other scene no handlers are attached and particles stay as authored.
            if (SceneManager.GetActiveScene().name.ToLower().CompareTo("game") == 0)
            {
                foreach (var item in abilities)
                {
                    if (item.ability != null && item.particle != null)
                    {
                        // Stop(true) also stops child systems, so nothing is playing before the
                        // ability's first start.
                        item.particle.Stop(true);
                        switch (item.effectType)
                        {
                            // OneShot has no end handler, so its particle object stays active
                            // after the burst until the next start replays it.
                            case EffectType.OneShot:
                                item.particle.loop = false;
                                item.ability.abilityStartAction += StartParticle;
                                break;
                            case EffectType.OneShotAndDeactivate:
                                item.particle.loop = false;
                                item.ability.abilityStartAction += StartParticle;
                                item.ability.abilityEndAction += StopParticleAndDeactivate;
                                break;
                            // Repeat loops until the ability ends; StopParticle then halts
                            // emission but leaves the object active.
                            case EffectType.Repeat:
                                item.particle.loop = true;
                                item.ability.abilityStartAction += StartParticle;
                                item.ability.abilityEndAction += StopParticle;
                                break;
                            default:
                                break;
                        }

                        item.particle.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private void StartParticle(Ability ability)
    {
        if (ability != null)
            foreach (var item in abilities)
            {
                // Only the first entry whose ability equals the sender is shown and played, so a
                // second entry for the same ability is never started here.
                if (item.ability != null && item.ability.Equals(ability))
                {
                    item.particle.gameObject.SetActive(true);
                    item.particle.Play(true);
                    break;
                }
            }
    }

    private void StopParticle(Ability ability)
    {
        foreach (var item in abilities)
        {
            if (item.ability != null && item.ability.Equals(ability))
            {
                item.particle.Stop(true);
                break;
            }
        }
    }

    private void StopParticleAndDeactivate(Ability ability)
    {
        foreach (var item in abilities)
        {
            if (item.ability != null && item.ability.Equals(ability))
            {
                item.particle.Stop(true);
                item.particle.gameObject.SetActive(false);
                break;
            }
        }
    }
}
