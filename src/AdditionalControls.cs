/*
 * Drives one cross-platform virtual axis from a forward and a backward child ControlsButton, plus
 * an optional sprint button. OnEnable finds the two buttons, then CreateVirtualAxis registers the
 * axis under axisName, shows or hides each button according to controlsToUse, and subscribes the
 * pointer handlers. CheckButton writes +1 or -1 to the axis, and UncheckButton falls back to the
 * opposite direction or to 0. Update copies the axis value into axisValue every frame, and
 * OnDisable unregisters the axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// этот скрипт просто берет стандартные кнопки управления движением и управлением камеры и меняет их параметры
// чтобы скрипты не дублировать и не делать двойные кнопки
public class AdditionalControls : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable from the children: the first button with forward true and the first with
    /// forward false.
    /// </summary>
    private ControlsButton forwardButton;
    private ControlsButton backwardButton;

    public string axisName = "Forward";
    public ControlsButton sprintButton;  // важно назначить при движении вперед
    public ControlsOption controlsToUse;
    public float axisValue;

    private bool m_UseForward;
    private bool m_UseBackward;

    /// <summary>
    /// One axis serves both directions; it is null after OnDisable until CreateVirtualAxis runs
    /// again.
    /// </summary>
    private UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis m_ForwardVirtualAxis;

    public enum ControlsOption
    {
        Both,
        OnlyForward,
        OnlyBackward
    }

    private void OnEnable()
    {
        var buttons = GetComponentsInChildren<ControlsButton>(true);
        // First throws unless both a forward and a backward ControlsButton are found among the
        // children, hidden ones included.
        forwardButton = buttons.First(o => o.forward);
        backwardButton = buttons.First(o => !o.forward);
        CreateVirtualAxis();
    }

    /// <summary>
    /// Does nothing while the axis is null, so pointer events that arrive after OnDisable are
    /// ignored.
    /// </summary>
    void UpdateVirtualAxis(float value)
    {
        if (m_ForwardVirtualAxis != null)
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis(m_ForwardVirtualAxis.name, value);
    }


    /// <summary>
    /// Any axis already registered under axisName is removed first, so registering the new one does
    /// not clash with an earlier registration of the same name.
    /// </summary>
    void CreateVirtualAxis()
    {
        // set which one should be used
        m_UseForward = controlsToUse == ControlsOption.Both || controlsToUse == ControlsOption.OnlyForward;
        m_UseBackward = controlsToUse == ControlsOption.Both || controlsToUse == ControlsOption.OnlyBackward;

        // if the axis should already exist, remove it
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.AxisExists(axisName))
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis(axisName);

        // for forwards
        if (m_ForwardVirtualAxis != null)
            m_ForwardVirtualAxis.Remove();
        m_ForwardVirtualAxis = new UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis(axisName, true);
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.RegisterVirtualAxis(m_ForwardVirtualAxis);

        
        // A button that is not used is hidden, so it cannot raise pointer events.
        forwardButton.gameObject.SetActive(m_UseForward);
        backwardButton.gameObject.SetActive(m_UseBackward);

        // assign delegates
        if (m_UseForward)
        {
            forwardButton.PointerDown += CheckButton;
            forwardButton.PointerEnter += CheckButton;
            forwardButton.PointerExit += UncheckButton;
            forwardButton.PointerUp += UncheckButton;

            // The sprint button only reacts to press and release, not to the pointer sliding on or
            // off it.
            if (sprintButton)
            {
                sprintButton.PointerDown += CheckButton;
                sprintButton.PointerUp += UncheckButton;
            }
        }
        if (m_UseBackward)
        {
            backwardButton.PointerDown += CheckButton;
            backwardButton.PointerEnter += CheckButton;
            backwardButton.PointerExit += UncheckButton;
            backwardButton.PointerUp += UncheckButton;
        }
    }

    // The Object is NOT active, remove the Virtual Axis'
    private void OnDisable()
    {
        // The axis is removed and unregistered by name, then cleared so UpdateVirtualAxis stops
        // writing to it.
        m_ForwardVirtualAxis.Remove();
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis(axisName);
        m_ForwardVirtualAxis = null;
    }



    /// <summary>
    /// When a button is released or left, the axis switches to the other direction if the opposite
    /// button reports active; for example, releasing forward while backward is active gives -1.
    /// Otherwise the axis goes to 0.
    /// </summary>
    void UncheckButton(PointerEventData data, ControlsButton button)
    {
        var checkForwardCondition = button.forward && backwardButton.active;
        var checkBackwardCondition = !button.forward && forwardButton.active;
        if (checkForwardCondition || checkBackwardCondition)
        {
            UpdateVirtualAxis(button.forward ? -1 : 1);
        }
        else
        {
            UpdateVirtualAxis(0.0f);
        }
    }

    /// <summary>
    /// Pressing or sliding onto a button sets the full value at once (forward 1, backward -1), and
    /// the latest event wins.
    /// </summary>
    void CheckButton(PointerEventData data, ControlsButton button)
    {
        UpdateVirtualAxis(button.forward ? 1 : -1);
    }

    /// <summary>
    /// axisValue shows the value the input manager reports, so input from other sources writing
    /// this axis also appears here.
    /// </summary>
    private void Update()
    {
        axisValue = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(axisName);
    }
}
