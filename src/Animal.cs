/*
 * Base for creatures. Awake gathers every Ability under the object, inactive ones included, gives
 * each a back-reference and runs AbilityAwake. Start runs AbilityStart on the same list, and
 * Update pulls the body down by gravity.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Animal : MonoBehaviour
{
    public Transform animalTransform;
    public CharacterController cc;
    public bool useGravity = true;

    private List<Ability> abilities;

    [System.Serializable]
    public class CloudAbilitiesData
    {
    }

    protected virtual void Awake()
    {
        animalTransform = transform;
        cc = GetComponent<CharacterController>();
        abilities = GetComponentsInChildren<Ability>(true).ToList();
        foreach (var ability in abilities)
        {
            ability.animal = this;
            ability.AbilityAwake();
        }
    }

    private void Start()
    {
        foreach (var ability in abilities)
        {
            ability.AbilityStart();
        }
    }

    private void Update()
    {
        if (useGravity && cc != null)
        {
            // Moves by gravity times the frame time each frame without building speed: 9.81 × 0.02
            // ≈ 0.196 down per frame.
            cc.Move(Physics.gravity * Time.deltaTime);
        }
    }

    public T GetAbility<T>() where T : Ability
    {
        return abilities.OfType<T>().FirstOrDefault();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return abilities.OfType<T>().ToList();
    }
}
