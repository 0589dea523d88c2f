/*
 * xUnit checks of Ability deactivation, activation callbacks and level-update forwarding, run on
 * scenes from Program.BuildScene or on lone probe components.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AbilityTests
{
    class LevelProbe : Ability
    {
        public int updates;

        public override void UpdateLevel()
        {
            updates++;
            base.UpdateLevel();
        }
    }

    class StateProbe : Ability
    {
        public int activations;
        public int deactivations;

        protected override void OnActivate()
        {
            activations++;
        }

        protected override void OnDeactivate()
        {
            deactivations++;
        }
    }

    [Fact]
    public void DeactivatorsSwitchAnAbilityOfTheAnimalOffAndOn()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);
        // After one frame the attack ability is expected to be tied to the player, flagged as a
        // player ability and active.
        Assert.True(scene.attack.animal == scene.player && scene.attack.playerAbility && scene.attack.active);

        scene.attack.AddDeactivator(scene.waterSurf);
        // A second add from the same source is expected to count once, since a single
        // RemoveDeactivator below restores both the ability and its GameObject.
        scene.attack.AddDeactivator(scene.waterSurf);
        Assert.False(scene.attack.active);
        Assert.False(scene.attack.gameObject.activeSelf);
        Assert.True(scene.attack.RemoveDeactivator(scene.waterSurf));
        Assert.True(scene.attack.active);
        Assert.True(scene.attack.gameObject.activeSelf);

        scene.attack.AddDeactivator(scene.waterSurf);
        scene.attack.AddDeactivator(scene.move);
        // Removing one source leaves the ability off while another source remains.
        scene.attack.RemoveDeactivator(scene.waterSurf);
        Assert.False(scene.attack.active);
        Assert.Same(scene.health, scene.attack.GetAbility<Health>());
    }

    [Fact]
    public void SwitchingAnAbilityOffAndOnRunsEachCallbackOnce()
    {
        var probe = WaterTests.StartAloneOnACreature<StateProbe>();

        probe.AddDeactivator(probe.animal);
        Assert.Equal(1, probe.deactivations);
        probe.RemoveDeactivator(probe.animal);
        // Two activations are expected: one when the probe started and one when its only
        // deactivator is removed.
        Assert.Equal(2, probe.activations);
    }

    [Fact]
    public void LevelUpdatePassesOnToTheSubscribersSubscribers()
    {
        var scene = Program.BuildScene();
        var probe = new GameObject("Probe").AddComponent<LevelProbe>();
        scene.move.SubscribeForLevelUpdate(scene.health);
        probe.SubscribeForLevelUpdate(scene.move);

        // The update is expected to pass from health to move and on to the probe, reaching it
        // exactly once.
        scene.health.UpdateLevel();

        Assert.Equal(1, probe.updates);
    }
}
