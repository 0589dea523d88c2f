/*
 * Tracks whether a gameplay ability on an animal is on or off, based on a set of deactivator
 * objects. The ability counts as active only while no deactivator is registered. AbilityAwake must
 * run first to create the list, and AbilityStart then applies the first state and marks the
 * ability initialized. Adding or removing deactivators re-checks the state and fires OnActivate or
 * OnDeactivate only when it changes. Abilities can also chain level updates through each other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class Ability : MonoBehaviour
{
    internal Animal animal;

    internal bool playerAbility;

    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public List<UnityEngine.Object> deactivators;
    /// <summary>
    /// Any object can hold the ability off, and each one is stored only once.
    /// </summary>
    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public int level;

    public bool active { get; protected set; }

    private delegate void AbilityEvent();

    private event AbilityEvent OnUpdateLevel;

    public bool initialized { get; protected set; }

    public Action<Ability> abilityStartAction;
    public Action<Ability> abilityEndAction;

    [Header("Ability")]
    public bool disableAbilityItself = true;

    public virtual void AbilityAwake()
    {
        // animal must already be assigned here, or this compares null with the player.
        playerAbility = animal == Player.Instance;
        // A new list replaces the old one, so deactivators added before AbilityAwake are dropped.
        deactivators = new List<UnityEngine.Object> ();
    }
		
    public virtual void AbilityStart()
    {
        CheckState();
        ChangeState();

        // Set last so the OnEnable and OnDisable calls caused by SetActive inside ChangeState do
        // nothing during the first start.
        initialized = true;
    }

    protected virtual void OnActivate()
    {

    }

    protected virtual void OnDeactivate()
    {
        
    }

    protected virtual void CheckState()
    {
        active = deactivators.Count == 0;
    }

    protected virtual void OnEnable()
    {
        // Before AbilityStart, skip these so the callbacks don't run early. An ability that is still
        // active was switched on by ChangeState, which runs the callback itself.
        if (initialized && !active)
        {
            CheckState();
            ChangeState();
        }
    }

    protected virtual void OnDisable()
    {
        if (initialized && active)
        {
            active = false;
            OnDeactivate();
        }
    }

    protected virtual void UpdateState()
    {
        var wasActive = active;
        CheckState();
        // Callbacks run only on a change: adding a second deactivator while one is already held
        // leaves active false and fires nothing.
        if (active != wasActive)
            ChangeState();
    }

    protected virtual void ChangeState()
    {
        // Deactivating here fires OnDisable, but active is already false by then, so OnDeactivate
        // runs only once.
        if (disableAbilityItself)
            gameObject.SetActive(active);
        if (active)
            OnActivate();
        else
            OnDeactivate();
    }

    public void AddDeactivator(UnityEngine.Object deactivator)
    {
        if (!deactivators.Contains(deactivator))
        {
            deactivators.Add(deactivator);
            UpdateState();
        }
    }

    public bool RemoveDeactivator(UnityEngine.Object deactivator)
    {
        var removed = deactivators.Remove(deactivator);
        // Runs even when nothing was removed; the return value only reports whether the object was
        // present.
        UpdateState();
        return removed;
    }

    public virtual void Act()
    {
    }

    public T GetAbility<T>() where T : Ability
    {
        return animal.GetAbility<T>();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return animal.GetAbilities<T>();
    }

    public virtual void UpdateLevel()
    {
        if (OnUpdateLevel != null)
            OnUpdateLevel();
    }

    public void SubscribeForLevelUpdate(Ability source)
    {
        // Chains updates: when source raises its event, this ability's UpdateLevel runs and raises
        // its own event in turn.
        source.OnUpdateLevel += UpdateLevel;
    }

    public virtual void ApplyCloudData(Animal.CloudAbilitiesData data)
    {
        // This default only logs an error. Subclasses that load cloud data override it.
        UnityEngine.Debug.LogError("Подгрузка данных для абилки " + GetType () + " еще не готова! Может напишешь? ;)", this);
    }

    /// <summary>
    /// These hooks are empty by default, so subclasses override only the ones they need.
    /// </summary>
    public virtual void AnimalOnControllerColliderHit(ControllerColliderHit hit){}
    public virtual void AnimalOnCollisionEnter(Collision col) {}
    public virtual void AnimalOnCollisionStay(Collision col) { }
    public virtual void AnimalOnCollisionExit(Collision col) { }
    public virtual void AnimalOnTriggerEnter(Collider col) { }
    public virtual void AnimalOnTriggerStay(Collider col) { }
    public virtual void AnimalOnTriggerExit(Collider col) { }

}
