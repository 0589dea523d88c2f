/*
 * Tests that drive the on-screen buttons with pointer down and up events. They read both the
 * player's speed and the axis value the controls publish. Hold presses a button, samples speed and
 * axis while it is held, then releases it. After one frame the axis must be back at zero, and Hold
 * returns the speed it measured.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class ControlsTests
{
    static float Hold(GameScene scene, ControlsButton button, float expectedAxis)
    {
        button.OnPointerDown(new PointerEventData());
        var speed = Program.Speed(scene);
        Assert.Equal(expectedAxis, scene.controls.axisValue);
        button.OnPointerUp(new PointerEventData());
        Engine.Step(Program.FrameTime);
        Assert.Equal(0, scene.controls.axisValue);
        return speed;
    }

    [Fact]
    public void ForwardBackwardAndSprintButtonsMoveThePlayer()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);

        // Forward and sprint both give +move.speed and backward gives its negative, each compared
        // to three decimal places.
        Assert.Equal(scene.move.speed, Hold(scene, scene.forwardButton, 1), 3);
        // Once released, the player must stand still.
        Assert.Equal(0, Program.Speed(scene));
        Assert.Equal(-scene.move.speed, Hold(scene, scene.backwardButton, -1), 3);
        Assert.Equal(scene.move.speed, Hold(scene, scene.sprintButton, 1), 3);

        // Forward stays held while backward is pressed and released, so releasing one button must
        // not clear the other.
        scene.forwardButton.OnPointerDown(new PointerEventData());
        scene.backwardButton.OnPointerDown(new PointerEventData());
        scene.backwardButton.OnPointerUp(new PointerEventData());
        Assert.Equal(scene.move.speed, Program.Speed(scene), 3);
    }

    [Fact]
    public void OnlyForwardHidesBackwardAndDisablingRemovesTheAxis()
    {
        // The OnlyForward option hides the backward button at start.
        var scene = Program.BuildScene(controlsToUse: AdditionalControls.ControlsOption.OnlyForward);
        Engine.Step(Program.FrameTime);
        Assert.False(scene.backwardButton.gameObject.activeSelf);

        // Pressing the hidden backward button yields a zero axis and zero speed.
        Assert.Equal(0, Hold(scene, scene.backwardButton, 0));
        Hold(scene, scene.forwardButton, 1);

        scene.forwardButton.OnPointerDown(new PointerEventData());
        // Deactivating the controls while forward is held must unregister the Forward axis, so
        // reading it returns 0.
        scene.controls.gameObject.SetActive(false);
        Assert.False(CrossPlatformInputManager.AxisExists("Forward"));
        Assert.Equal(0, CrossPlatformInputManager.GetAxis("Forward"));

        // Reactivating the controls restores a working forward axis.
        scene.controls.gameObject.SetActive(true);
        Hold(scene, scene.forwardButton, 1);
    }
}
