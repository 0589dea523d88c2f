/*
 * Data types linking an ability to a particle system and an effect type.
 */
using UnityEngine;

public enum EffectType
{
    OneShot,
    OneShotAndDeactivate,
    Repeat
}
[System.Serializable]
public struct EffectsAbility
{
    public Ability ability;
    public ParticleSystem particle;
    public EffectType effectType;
}
