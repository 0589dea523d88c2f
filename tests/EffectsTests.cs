/*
 * Tests of how the splash particle reacts when the player walks onto the water, for each effect
 * type and scene name. StartScene builds the scene with the given name and effect type, then steps
 * one frame. WalkTo holds the forward button and steps until the player's z passes the given
 * value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class EffectsTests
{
    static GameScene StartScene(string sceneName, EffectType effectType)
    {
        var scene = Program.BuildScene(sceneName, effectType);
        Engine.Step(Program.FrameTime);
        return scene;
    }

    static void WalkTo(GameScene scene, float z)
    {
        scene.forwardButton.OnPointerDown(new PointerEventData());
        Program.StepUntil(() => scene.player.transform.position.z > z);
    }

    [Fact]
    public void RepeatEffectLoopsWhileThePlayerFloats()
    {
        var scene = StartScene("game", EffectType.Repeat);
        Assert.False(scene.splash.isPlaying || scene.splash.gameObject.activeSelf);

        // Past z 5 the player is on the water, and in Repeat mode the splash is active, playing
        // and looping.
        WalkTo(scene, 5);
        Assert.True(scene.splash.isPlaying && scene.splash.loop && scene.splash.gameObject.activeSelf);

        // By z 8 the looping splash has stopped.
        WalkTo(scene, 8);
        Assert.False(scene.splash.isPlaying);
    }

    [Fact]
    public void OneShotAndDeactivateEffectIsHiddenWhenTheAbilityEnds()
    {
        var scene = StartScene("game", EffectType.OneShotAndDeactivate);
        WalkTo(scene, 5);
        // OneShotAndDeactivate plays once without looping, and the object is hidden when the
        // ability ends.
        Assert.True(scene.splash.isPlaying && !scene.splash.loop);

        WalkTo(scene, 8);
        Assert.False(scene.splash.gameObject.activeSelf);
    }

    [Fact]
    public void OutsideTheGameSceneTheParticleIsLeftAsItWas()
    {
        // In the "Menu" scene the splash is left playing and active even after the walk ends.
        var scene = StartScene("Menu", EffectType.OneShotAndDeactivate);
        WalkTo(scene, 8);

        Assert.True(scene.splash.isPlaying && !scene.splash.loop && scene.splash.gameObject.activeSelf);
    }
}
