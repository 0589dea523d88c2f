using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class EffectsTests
{
    static GameScene WalkIntoTheLake(string sceneName, EffectType effectType)
    {
        var scene = Program.BuildScene(sceneName, effectType);
        Engine.Step(Program.FrameTime);
        scene.forwardButton.OnPointerDown(new PointerEventData());
        Program.StepUntil(() => scene.player.transform.position.z > 5);
        return scene;
    }

    [Fact]
    public void RepeatEffectLoopsWhileThePlayerFloats()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);
        Assert.False(scene.splash.isPlaying || scene.splash.gameObject.activeSelf);

        scene = WalkIntoTheLake("game", EffectType.Repeat);
        Assert.True(scene.splash.isPlaying && scene.splash.loop && scene.splash.gameObject.activeSelf);

        Program.StepUntil(() => scene.player.transform.position.z > 8);
        Assert.False(scene.splash.isPlaying);
    }

    [Fact]
    public void OneShotAndDeactivateEffectIsHiddenWhenTheAbilityEnds()
    {
        var scene = WalkIntoTheLake("game", EffectType.OneShotAndDeactivate);
        Assert.True(scene.splash.isPlaying && !scene.splash.loop);

        Program.StepUntil(() => scene.player.transform.position.z > 8);
        Assert.False(scene.splash.gameObject.activeSelf);
    }

    [Fact]
    public void OutsideTheGameSceneTheParticleIsLeftAsItWas()
    {
        var scene = WalkIntoTheLake("Menu", EffectType.OneShotAndDeactivate);
        Program.StepUntil(() => scene.player.transform.position.z > 8);

        Assert.True(scene.splash.isPlaying && !scene.splash.loop && scene.splash.gameObject.activeSelf);
    }
}
