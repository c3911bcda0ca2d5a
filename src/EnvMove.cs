/*
 * Drives a button panel that moves, rotates and scales the entity named Env. All values live in
 * envMoveData as counts of ten-thousandths. Each press adds or subtracts the current step factor,
 * then ChangeEnvPos divides by 10000 to set the transform and UpdateUI shows the same quotients as
 * text. Holding a button sets a per-direction flag through a named task, and the repeating Move
 * task registered in Init keeps stepping while that flag is set. Init relies on InitView having
 * filled the UI fields, and other code can push or read the data through the AddListenerEvent
 * methods.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Input;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds or keeps a BaseWindowGenerateScripts component on the same GameObject whenever this
/// window is attached.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class EnvMove : BaseWindow
{
    /// <summary>
    /// Holds the whole placement state: position, rotation and scale per axis, the step factor, and
    /// the display flag. Numbers are ten-thousandths, so a factor of 1000 changes a position by 0.1
    /// world units or a rotation by 0.1 degrees per step.
    /// </summary>
    public EnvMoveData envMoveData = new EnvMoveData();

    #region Follow

    /// <summary>
    /// MRTK Follow solver on the panel root. Init enables it for half a second so the panel is
    /// pulled in front of the user, then disables it so the panel stays put.
    /// </summary>
    private Follow _followFollow;

    /// <summary>
    /// Text labels that show envMoveData values divided by 10000; UpdateUI rewrites all nine
    /// together.
    /// </summary>
    private TextMeshProUGUI _moveXValue;

    private TextMeshProUGUI _moveYValue;

    private TextMeshProUGUI _moveZValue;

    /// <summary>
    /// Each step button is bound twice, as an Interactable and as a PressableButtonHoloLens2 on the
    /// same GameObject. MRTKButtonListener receives both, and the close handler reads focus from
    /// one and touch from the other.
    /// </summary>
    private Interactable _moveXValueAddInteractable;

    private PressableButtonHoloLens2 _moveXValueAddPressableButtonHoloLens2;

    private Interactable _moveXValueSubInteractable;

    private PressableButtonHoloLens2 _moveXValueSubPressableButtonHoloLens2;

    private Interactable _moveYValueAddInteractable;

    private PressableButtonHoloLens2 _moveYValueAddPressableButtonHoloLens2;

    private Interactable _moveYValueSubInteractable;

    private PressableButtonHoloLens2 _moveYValueSubPressableButtonHoloLens2;

    private Interactable _moveZValueAddInteractable;

    private PressableButtonHoloLens2 _moveZValueAddPressableButtonHoloLens2;

    private Interactable _moveZValueSubInteractable;

    private PressableButtonHoloLens2 _moveZValueSubPressableButtonHoloLens2;

    private TextMeshProUGUI _rotXValue;

    private TextMeshProUGUI _rotYValue;

    private TextMeshProUGUI _rotZValue;

    private Interactable _rotXValueAddInteractable;

    private PressableButtonHoloLens2 _rotXValueAddPressableButtonHoloLens2;

    private Interactable _rotXValueSubInteractable;

    private PressableButtonHoloLens2 _rotXValueSubPressableButtonHoloLens2;

    private Interactable _rotYValueAddInteractable;

    private PressableButtonHoloLens2 _rotYValueAddPressableButtonHoloLens2;

    private Interactable _rotYValueSubInteractable;

    private PressableButtonHoloLens2 _rotYValueSubPressableButtonHoloLens2;

    private Interactable _rotZValueAddInteractable;

    private PressableButtonHoloLens2 _rotZValueAddPressableButtonHoloLens2;

    private Interactable _rotZValueSubInteractable;

    private PressableButtonHoloLens2 _rotZValueSubPressableButtonHoloLens2;

    private TextMeshProUGUI _scaleXValue;

    private TextMeshProUGUI _scaleYValue;

    private TextMeshProUGUI _scaleZValue;

    private Interactable _scaleXValueAddInteractable;

    private PressableButtonHoloLens2 _scaleXValueAddPressableButtonHoloLens2;

    private Interactable _scaleXValueSubInteractable;

    private PressableButtonHoloLens2 _scaleXValueSubPressableButtonHoloLens2;

    private Interactable _scaleYValueAddInteractable;

    private PressableButtonHoloLens2 _scaleYValueAddPressableButtonHoloLens2;

    private Interactable _scaleYValueSubInteractable;

    private PressableButtonHoloLens2 _scaleYValueSubPressableButtonHoloLens2;

    private Interactable _scaleZValueAddInteractable;

    private PressableButtonHoloLens2 _scaleZValueAddPressableButtonHoloLens2;

    private Interactable _scaleZValueSubInteractable;

    private PressableButtonHoloLens2 _scaleZValueSubPressableButtonHoloLens2;

    /// <summary>
    /// Each coefficient has a Select and an UnSelect image. The Coefficient handlers keep exactly
    /// one Select image visible across the four, marking the active factor.
    /// </summary>
    private Image _coefficient1UnSelect;

    private Image _coefficient1Select;

    private Interactable _coefficient1Interactable;

    private PressableButtonHoloLens2 _coefficient1PressableButtonHoloLens2;

    private Image _coefficient2UnSelect;

    private Image _coefficient2Select;

    private Interactable _coefficient2Interactable;

    private PressableButtonHoloLens2 _coefficient2PressableButtonHoloLens2;

    private Image _coefficient3UnSelect;

    private Image _coefficient3Select;

    private Interactable _coefficient3Interactable;

    private PressableButtonHoloLens2 _coefficient3PressableButtonHoloLens2;

    private Image _coefficient4UnSelect;

    private Image _coefficient4Select;

    private Interactable _coefficient4Interactable;

    private PressableButtonHoloLens2 _coefficient4PressableButtonHoloLens2;

    /// <summary>
    /// The Show and Hide image pairs mirror envMoveData.display, and Show and Hide swap them as a
    /// pair.
    /// </summary>
    private Image _showUnSelect;

    private Image _showSelect;

    private Interactable _showInteractable;

    private PressableButtonHoloLens2 _showPressableButtonHoloLens2;

    private Image _hideUnSelect;

    private Image _hideSelect;

    private Interactable _hideInteractable;

    private PressableButtonHoloLens2 _hidePressableButtonHoloLens2;

    /// <summary>
    /// Hover images for the close button, swapped by OnCloseEnter and OnCloseExit.
    /// </summary>
    private Image _closeUnSelect;

    private Image _closeSelect;

    private Interactable _closeInteractable;

    private PressableButtonHoloLens2 _closePressableButtonHoloLens2;


    #endregion Follow

    /// <summary>
    /// Transform of the Env entity. It is cached in Init and fetched again in ChangeEnvPos if still
    /// null, because ChangeEnvPos is also exposed as a listener event.
    /// </summary>
    private Transform env;

    /// <summary>
    /// World-space origin added to the position offset. It stays Vector3.zero until
    /// SetScanQrCodePos is called, and storing it does not move Env by itself.
    /// </summary>
    private Vector3 scanQrCodePos;

    /// <summary>
    /// Runs as async void, so whoever calls Init does not wait for the half-second Follow window.
    /// The repeating Move task is registered only after that delay, so held buttons cannot
    /// auto-repeat before it.
    /// </summary>
    public override async void Init()
    {
        // Needs an entity registered as "Env"; every transform change in this class writes to it.
        env = GetEntity<EntityItem>("Env").transform;

        #region ButtonListener

        // Step buttons pass no hover callbacks, only press and release. Press applies one step and
        // arms the hold task; release cancels the task and clears the flag.
        MRTKButtonListener.AddListener(_moveXValueAddInteractable, _moveXValueAddPressableButtonHoloLens2, null, null, MoveXAddPressed, MoveXAddReleased);

        MRTKButtonListener.AddListener(_moveXValueSubInteractable, _moveXValueSubPressableButtonHoloLens2, null, null, MoveXSubPressed, MoveXSubReleased);

        MRTKButtonListener.AddListener(_moveYValueAddInteractable, _moveYValueAddPressableButtonHoloLens2, null, null, MoveYAddPressed, MoveYAddReleased);

        MRTKButtonListener.AddListener(_moveYValueSubInteractable, _moveYValueSubPressableButtonHoloLens2, null, null, MoveYSubPressed, MoveYSubReleased);

        MRTKButtonListener.AddListener(_moveZValueAddInteractable, _moveZValueAddPressableButtonHoloLens2, null, null, MoveZAddPressed, MoveZAddReleased);

        MRTKButtonListener.AddListener(_moveZValueSubInteractable, _moveZValueSubPressableButtonHoloLens2, null, null, MoveZSubPressed, MoveZSubReleased);

        MRTKButtonListener.AddListener(_rotXValueAddInteractable, _rotXValueAddPressableButtonHoloLens2, null, null, RotXAddPressed, RotXAddReleased);

        MRTKButtonListener.AddListener(_rotXValueSubInteractable, _rotXValueSubPressableButtonHoloLens2, null, null, RotXSubPressed, RotXSubReleased);

        MRTKButtonListener.AddListener(_rotYValueAddInteractable, _rotYValueAddPressableButtonHoloLens2, null, null, RotYAddPressed, RotYAddReleased);

        MRTKButtonListener.AddListener(_rotYValueSubInteractable, _rotYValueSubPressableButtonHoloLens2, null, null, RotYSubPressed, RotYSubReleased);

        MRTKButtonListener.AddListener(_rotZValueAddInteractable, _rotZValueAddPressableButtonHoloLens2, null, null, RotZAddPressed, RotZAddReleased);

        MRTKButtonListener.AddListener(_rotZValueSubInteractable, _rotZValueSubPressableButtonHoloLens2, null, null, RotZSubPressed, RotZSubReleased);

        MRTKButtonListener.AddListener(_scaleXValueAddInteractable, _scaleXValueAddPressableButtonHoloLens2, null, null, ScaleXAddPressed, ScaleXAddReleased);

        MRTKButtonListener.AddListener(_scaleXValueSubInteractable, _scaleXValueSubPressableButtonHoloLens2, null, null, ScaleXSubPressed, ScaleXSubReleased);

        MRTKButtonListener.AddListener(_scaleYValueAddInteractable, _scaleYValueAddPressableButtonHoloLens2, null, null, ScaleYAddPressed, ScaleYAddReleased);

        MRTKButtonListener.AddListener(_scaleYValueSubInteractable, _scaleYValueSubPressableButtonHoloLens2, null, null, ScaleYSubPressed, ScaleYSubReleased);

        MRTKButtonListener.AddListener(_scaleZValueAddInteractable, _scaleZValueAddPressableButtonHoloLens2, null, null, ScaleZAddPressed, ScaleZAddReleased);

        MRTKButtonListener.AddListener(_scaleZValueSubInteractable, _scaleZValueSubPressableButtonHoloLens2, null, null, ScaleZSubPressed, ScaleZSubReleased);

        // Coefficient, Show and Hide react only on release, so a press that never releases does
        // not change the factor or the visibility.
        MRTKButtonListener.AddListener(_coefficient1Interactable, _coefficient1PressableButtonHoloLens2, null, null, null, Coefficient1Released);

        MRTKButtonListener.AddListener(_coefficient2Interactable, _coefficient2PressableButtonHoloLens2, null, null, null, Coefficient2Released);

        MRTKButtonListener.AddListener(_coefficient3Interactable, _coefficient3PressableButtonHoloLens2, null, null, null, Coefficient3Released);

        MRTKButtonListener.AddListener(_coefficient4Interactable, _coefficient4PressableButtonHoloLens2, null, null, null, Coefficient4Released);

        // The Show and Hide buttons set envMoveData.display directly, keeping it in step with the
        // "Other" entity.
        MRTKButtonListener.AddListener(_showInteractable, _showPressableButtonHoloLens2, null, null, null, Show);

        MRTKButtonListener.AddListener(_hideInteractable, _hidePressableButtonHoloLens2, null, null, null, Hide);

        // Close is the only button wired for hover enter and exit, used to swap its highlight
        // images.
        MRTKButtonListener.AddListener(_closeInteractable, _closePressableButtonHoloLens2, OnCloseEnter, OnCloseExit, OnClosePressed, OnCloseReleased);

        #endregion ButtonListener

        // Enabling and then disabling Follow around the delay places the panel once and then stops
        // it from tracking head movement.
        _followFollow.enabled = true;

        await UniTask.Delay(TimeSpan.FromSeconds(0.5f));

        _followFollow.enabled = false;

        // Registers Move under this task name with 0.5f. Move applies one factor step per run for
        // every direction flag that is set.
        AddTask("设备移动", 0.5f, 0, null, null, Move);
    }

    /// <summary>
    /// Shows the highlighted close image and hides the plain one while the button is hovered.
    /// </summary>
    private void OnCloseEnter()
    {
        DisPlayObj(true, _closeSelect);

        DisPlayObj(false, _closeUnSelect);
    }

    /// <summary>
    /// Restores the plain close image once the pointer leaves.
    /// </summary>
    private void OnCloseExit()
    {
        DisPlayObj(false, _closeSelect);

        DisPlayObj(true, _closeUnSelect);
    }

    /// <summary>
    /// Only plays the press sound. Closing happens on release, so the press can still be abandoned.
    /// </summary>
    private void OnClosePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnCloseReleased()
    {
        // Closes only if the pointer still focuses the button or a finger still touches it.
        // Releasing after sliding off the button does nothing beyond the press sound already
        // played.
        if (!_closeInteractable.HasFocus && !_closePressableButtonHoloLens2.IsTouching) return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Waits 245 ms after starting the unpress sound, then hides the view.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));

        HideThisView();
    }

    /// <summary>
    /// Also invoked from SetMoveData, so applying external data plays the unpress sound as well.
    /// </summary>
    private void Show()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        envMoveData.display = true;

        // Shows the entity named "Other", not Env. The display flag controls that entity only.
        DisplayEntity(true, "Other");

        DisPlayObj(true, _showSelect);

        DisPlayObj(false, _showUnSelect);

        DisPlayObj(true, _hideUnSelect);

        DisPlayObj(false, _hideSelect);
    }

    /// <summary>
    /// Mirror of Show: clears the flag, hides "Other" and marks the Hide button as selected.
    /// </summary>
    private void Hide()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        envMoveData.display = false;

        DisplayEntity(false, "Other");

        DisPlayObj(false, _showSelect);

        DisPlayObj(true, _showUnSelect);

        DisPlayObj(false, _hideUnSelect);

        DisPlayObj(true, _hideSelect);
    }

    /// <summary>
    /// Coefficient handlers act as a radio group: all Select images are hidden and all UnSelect
    /// images shown first, then only the chosen pair is flipped. Skipping the reset would leave two
    /// coefficients marked selected.
    /// </summary>
    private void Coefficient1Released()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        DisPlayObj(false, _coefficient1Select, _coefficient2Select, _coefficient3Select, _coefficient4Select);

        DisPlayObj(true, _coefficient1UnSelect, _coefficient2UnSelect, _coefficient3UnSelect, _coefficient4UnSelect);

        DisPlayObj(true, _coefficient1Select);

        DisPlayObj(false, _coefficient1UnSelect);

        // 100 ten-thousandths is 0.01 per step. For example, posx 25000 becomes 25100, displayed
        // as 2.51.
        envMoveData.factor = 100;
    }

    private void Coefficient2Released()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        DisPlayObj(false, _coefficient1Select, _coefficient2Select, _coefficient3Select, _coefficient4Select);

        DisPlayObj(true, _coefficient1UnSelect, _coefficient2UnSelect, _coefficient3UnSelect, _coefficient4UnSelect);

        DisPlayObj(true, _coefficient2Select);

        DisPlayObj(false, _coefficient2UnSelect);

        // 1000 ten-thousandths is 0.1 world units or 0.1 degrees per step.
        envMoveData.factor = 1000;
    }

    private void Coefficient3Released()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        DisPlayObj(false, _coefficient1Select, _coefficient2Select, _coefficient3Select, _coefficient4Select);

        DisPlayObj(true, _coefficient1UnSelect, _coefficient2UnSelect, _coefficient3UnSelect, _coefficient4UnSelect);

        DisPlayObj(true, _coefficient3Select);

        DisPlayObj(false, _coefficient3UnSelect);

        // 10000 ten-thousandths is one whole unit per step.
        envMoveData.factor = 10000;
    }

    private void Coefficient4Released()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        DisPlayObj(false, _coefficient1Select, _coefficient2Select, _coefficient3Select, _coefficient4Select);

        DisPlayObj(true, _coefficient1UnSelect, _coefficient2UnSelect, _coefficient3UnSelect, _coefficient4UnSelect);

        DisPlayObj(true, _coefficient4Select);

        DisPlayObj(false, _coefficient4UnSelect);

        // 100000 ten-thousandths is ten units per step.
        envMoveData.factor = 100000;
    }

    #region AddListenerEvent

    /// <summary>
    /// Copies every field from data into the existing envMoveData one by one. The envMoveData
    /// reference itself is never replaced, and data is not stored.
    /// </summary>
    [AddListenerEvent]
    private void SetMoveData(EnvMoveData data)
    {
        envMoveData.posx = data.posx;

        envMoveData.posy = data.posy;

        envMoveData.posz = data.posz;

        envMoveData.rotx = data.rotx;

        envMoveData.roty = data.roty;

        envMoveData.rotz = data.rotz;

        envMoveData.scalex = data.scalex;

        envMoveData.scaley = data.scaley;

        envMoveData.scalez = data.scalez;

        // The factor is copied before the switch, so a value outside the four cases is still used
        // for stepping, but no coefficient selection image changes.
        envMoveData.factor = data.factor;

        envMoveData.display = data.display;

        // Replays the matching coefficient handler to sync the selection images. The handler sets
        // the factor again to the same value and plays the button sound.
        switch (envMoveData.factor)
        {
            case 100:
                Coefficient1Released();
                break;

            case 1000:
                Coefficient2Released();
                break;

            case 10000:
                Coefficient3Released();
                break;

            case 100000:
                Coefficient4Released();
                break;
        }

        // Calls Show or Hide to apply the copied display flag to the "Other" entity and the button
        // images. SetMoveData does not call ChangeEnvPos or UpdateUI, so the transform and labels
        // change only when those run next, for example from Move.
        if (envMoveData.display)
            Show();
        else
            Hide();
    }

    /// <summary>
    /// Returns the envMoveData field for external readers; the values are in ten-thousandths, not
    /// world units.
    /// </summary>
    [AddListenerEvent]
    private EnvMoveData GetMoveData()
    {
        return envMoveData;
    }

    #endregion AddListenerEvent

    #region Move

    /// <summary>
    /// Hold flags, one per direction and axis. A Pressed handler's named task sets the flag, the
    /// Released handler clears it, and Move reads it on every run.
    /// </summary>
    private bool moveXAddPressed = false;
    private bool moveYAddPressed = false;
    private bool moveZAddPressed = false;
    private bool moveXSubPressed = false;
    private bool moveYSubPressed = false;
    private bool moveZSubPressed = false;

    private bool rotXAddPressed = false;
    private bool rotYAddPressed = false;
    private bool rotZAddPressed = false;
    private bool rotXSubPressed = false;
    private bool rotYSubPressed = false;
    private bool rotZSubPressed = false;

    private bool scaleXAddPressed = false;
    private bool scaleYAddPressed = false;
    private bool scaleZAddPressed = false;
    private bool scaleXSubPressed = false;
    private bool scaleYSubPressed = false;
    private bool scaleZSubPressed = false;

    /// <summary>
    /// Repeating task body. It applies one factor step for every flag that is set, so holding Add
    /// and Sub on the same axis cancels out. It then rewrites the transform and labels even when no
    /// flag is set.
    /// </summary>
    private void Move()
    {
        // Skips the whole tick, including the transform rewrite, while GetEntityState reports
        // "Env" as off.
        if (!GetEntityState("Env")) return;

        // Position steps have no bounds; they add or subtract the factor freely, including past
        // zero.
        if (moveXAddPressed)
            envMoveData.posx += envMoveData.factor;

        if (moveYAddPressed)
            envMoveData.posy += envMoveData.factor;

        if (moveZAddPressed)
            envMoveData.posz += envMoveData.factor;

        if (moveXSubPressed)
            envMoveData.posx -= envMoveData.factor;

        if (moveYSubPressed)
            envMoveData.posy -= envMoveData.factor;

        if (moveZSubPressed)
            envMoveData.posz -= envMoveData.factor;

        // Rotation values are not wrapped. Holding RotY Add with factor 100000 grows roty by ten
        // degrees per run without limit, and the transform receives the raw quotient.
        if (rotXAddPressed)
            envMoveData.rotx += envMoveData.factor;

        if (rotYAddPressed)
            envMoveData.roty += envMoveData.factor;

        if (rotZAddPressed)
            envMoveData.rotz += envMoveData.factor;

        if (rotXSubPressed)
            envMoveData.rotx -= envMoveData.factor;

        if (rotYSubPressed)
            envMoveData.roty -= envMoveData.factor;

        if (rotZSubPressed)
            envMoveData.rotz -= envMoveData.factor;

        if (scaleXAddPressed)
            envMoveData.scalex += envMoveData.factor;

        if (scaleYAddPressed)
            envMoveData.scaley += envMoveData.factor;

        if (scaleZAddPressed)
            envMoveData.scalez += envMoveData.factor;

        // A scale step down is applied only if the result stays above zero. With factor 1000,
        // scalex 1500 becomes 500, while scalex 1000 stays at 1000 because 0 is not greater than
        // 0.
        if (scaleXSubPressed && envMoveData.scalex - envMoveData.factor > 0)
            envMoveData.scalex -= envMoveData.factor;

        if (scaleYSubPressed && envMoveData.scaley - envMoveData.factor > 0)
            envMoveData.scaley -= envMoveData.factor;

        if (scaleZSubPressed && envMoveData.scalez - envMoveData.factor > 0)
            envMoveData.scalez -= envMoveData.factor;

        // Writes the transform before the labels, so both show the same values after this tick.
        ChangeEnvPos();

        UpdateUI();
    }

    /// <summary>
    /// Every Pressed handler follows one pattern: one immediate step, then ChangeEnvPos and
    /// UpdateUI so a single tap shows at once, then a named task that sets the hold flag.
    /// </summary>
    private void ScaleXAddPressed()
    {
        envMoveData.scalex += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        // The task only sets scaleXAddPressed; the repeated stepping comes from Move. The task
        // name must match the one removed in ScaleXAddReleased.
        AddTask("ScaleXAdd", 1, 0, null, null, () => scaleXAddPressed = true);
    }

    /// <summary>
    /// Removes the pending task and clears the flag, so Move stops stepping this direction from its
    /// next run.
    /// </summary>
    private void ScaleXAddReleased()
    {
        RemoveTask("ScaleXAdd");

        scaleXAddPressed = false;
    }

    private void ScaleYAddPressed()
    {
        envMoveData.scaley += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("ScaleYAdd", 1, 0, null, null, () => scaleYAddPressed = true);
    }

    private void ScaleYAddReleased()
    {
        RemoveTask("ScaleYAdd");

        scaleYAddPressed = false;
    }

    private void ScaleZAddPressed()
    {
        envMoveData.scalez += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("ScaleZAdd", 1, 0, null, null, () => scaleZAddPressed = true);
    }

    private void ScaleZAddReleased()
    {
        RemoveTask("ScaleZAdd");

        scaleZAddPressed = false;
    }

    /// <summary>
    /// Uses the same above-zero rule as Move. With scalex 800 and factor 1000 the step is skipped,
    /// but the view is still refreshed and the hold task still registered.
    /// </summary>
    private void ScaleXSubPressed()
    {
        if (envMoveData.scalex - envMoveData.factor > 0)
        {
            envMoveData.scalex -= envMoveData.factor;
        }

        ChangeEnvPos();

        UpdateUI();

        // Registered even when the guarded step was skipped; Move applies the same guard on every
        // repeat.
        AddTask("ScaleXSub", 1, 0, null, null, () => scaleXSubPressed = true);
    }

    private void ScaleXSubReleased()
    {
        RemoveTask("ScaleXSub");

        scaleXSubPressed = false;
    }

    private void ScaleYSubPressed()
    {
        if (envMoveData.scaley - envMoveData.factor > 0)
        {
            envMoveData.scaley -= envMoveData.factor;
        }

        ChangeEnvPos();

        UpdateUI();

        AddTask("ScaleYSub", 1, 0, null, null, () => scaleYSubPressed = true);
    }

    private void ScaleYSubReleased()
    {
        RemoveTask("ScaleYSub");

        scaleYSubPressed = false;
    }

    private void ScaleZSubPressed()
    {
        if (envMoveData.scalez - envMoveData.factor > 0)
        {
            envMoveData.scalez -= envMoveData.factor;
        }

        ChangeEnvPos();

        UpdateUI();

        AddTask("ScaleZSub", 1, 0, null, null, () => scaleZSubPressed = true);
    }

    private void ScaleZSubReleased()
    {
        RemoveTask("ScaleZSub");

        scaleZSubPressed = false;
    }

    /// <summary>
    /// Rotation Pressed handlers step the Euler angle value in ten-thousandths of a degree with no
    /// clamping.
    /// </summary>
    private void RotXAddPressed()
    {
        envMoveData.rotx += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("RotXAdd", 1, 0, null, null, () => rotXAddPressed = true);
    }

    private void RotXAddReleased()
    {
        RemoveTask("RotXAdd");

        rotXAddPressed = false;
    }

    private void RotYAddPressed()
    {
        envMoveData.roty += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("RotYAdd", 1, 0, null, null, () => rotYAddPressed = true);
    }

    private void RotYAddReleased()
    {
        RemoveTask("RotYAdd");

        rotYAddPressed = false;
    }

    private void RotZAddPressed()
    {
        envMoveData.rotz += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("RotZAdd", 1, 0, null, null, () => rotZAddPressed = true);
    }

    private void RotZAddReleased()
    {
        RemoveTask("RotZAdd");

        rotZAddPressed = false;
    }

    /// <summary>
    /// Rotation steps down can go negative; ChangeEnvPos passes the negative angle to eulerAngles
    /// as it is.
    /// </summary>
    private void RotXSubPressed()
    {
        envMoveData.rotx -= envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("RotXSub", 1, 0, null, null, () => rotXSubPressed = true);
    }

    private void RotXSubReleased()
    {
        RemoveTask("RotXSub");

        rotXSubPressed = false;
    }

    private void RotYSubPressed()
    {
        envMoveData.roty -= envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("RotYSub", 1, 0, null, null, () => rotYSubPressed = true);
    }

    private void RotYSubReleased()
    {
        RemoveTask("RotYSub");

        rotYSubPressed = false;
    }

    private void RotZSubPressed()
    {
        envMoveData.rotz -= envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("RotZSub", 1, 0, null, null, () => rotZSubPressed = true);
    }

    private void RotZSubReleased()
    {
        RemoveTask("RotZSub");

        rotZSubPressed = false;
    }

    /// <summary>
    /// Position Pressed handlers step the offset from scanQrCodePos, not the absolute world
    /// position.
    /// </summary>
    private void MoveXAddPressed()
    {
        envMoveData.posx += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("MoveXAdd", 1, 0, null, null, () => moveXAddPressed = true);
    }

    private void MoveXAddReleased()
    {
        RemoveTask("MoveXAdd");

        moveXAddPressed = false;
    }

    private void MoveYAddPressed()
    {
        envMoveData.posy += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("MoveYAdd", 1, 0, null, null, () => moveYAddPressed = true);
    }

    private void MoveYAddReleased()
    {
        RemoveTask("MoveYAdd");

        moveYAddPressed = false;
    }

    private void MoveZAddPressed()
    {
        envMoveData.posz += envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("MoveZAdd", 1, 0, null, null, () => moveZAddPressed = true);
    }

    private void MoveZAddReleased()
    {
        RemoveTask("MoveZAdd");

        moveZAddPressed = false;
    }

    /// <summary>
    /// Mirrors MoveXAddPressed with subtraction. The task name "MoveXSub" keeps its hold separate
    /// from the Add button, so both can be held at once.
    /// </summary>
    private void MoveXSubPressed()
    {
        envMoveData.posx -= envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("MoveXSub", 1, 0, null, null, () => moveXSubPressed = true);
    }

    private void MoveXSubReleased()
    {
        RemoveTask("MoveXSub");

        moveXSubPressed = false;
    }

    private void MoveYSubPressed()
    {
        envMoveData.posy -= envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("MoveYSub", 1, 0, null, null, () => moveYSubPressed = true);
    }

    private void MoveYSubReleased()
    {
        RemoveTask("MoveYSub");

        moveYSubPressed = false;
    }

    private void MoveZSubPressed()
    {
        envMoveData.posz -= envMoveData.factor;

        ChangeEnvPos();

        UpdateUI();

        AddTask("MoveZSub", 1, 0, null, null, () => moveZSubPressed = true);
    }

    private void MoveZSubReleased()
    {
        RemoveTask("MoveZSub");

        moveZSubPressed = false;
    }

    #endregion Move

    #region Binding

    /// <summary>
    /// Finds each UI component by its path under the window and fills the fields; Init and UpdateUI
    /// use these references without null checks.
    /// </summary>
    protected override void InitView()
    {
        // The root "Follow" object carries the Follow solver, and every other bound path lives
        // beneath it.
        BindUi(ref _followFollow, "Follow");

        BindUi(ref _moveXValue, "Follow/Group/Pos/MoveXValue");

        BindUi(ref _moveYValue, "Follow/Group/Pos/MoveYValue");

        BindUi(ref _moveZValue, "Follow/Group/Pos/MoveZValue");

        // The Interactable and PressableButtonHoloLens2 share the same path because both
        // components sit on the same button object.
        BindUi(ref _moveXValueAddInteractable, "Follow/Group/Pos/MoveXValueAdd");

        BindUi(ref _moveXValueAddPressableButtonHoloLens2, "Follow/Group/Pos/MoveXValueAdd");

        BindUi(ref _moveXValueSubInteractable, "Follow/Group/Pos/MoveXValueSub");

        BindUi(ref _moveXValueSubPressableButtonHoloLens2, "Follow/Group/Pos/MoveXValueSub");

        BindUi(ref _moveYValueAddInteractable, "Follow/Group/Pos/MoveYValueAdd");

        BindUi(ref _moveYValueAddPressableButtonHoloLens2, "Follow/Group/Pos/MoveYValueAdd");

        BindUi(ref _moveYValueSubInteractable, "Follow/Group/Pos/MoveYValueSub");

        BindUi(ref _moveYValueSubPressableButtonHoloLens2, "Follow/Group/Pos/MoveYValueSub");

        BindUi(ref _moveZValueAddInteractable, "Follow/Group/Pos/MoveZValueAdd");

        BindUi(ref _moveZValueAddPressableButtonHoloLens2, "Follow/Group/Pos/MoveZValueAdd");

        BindUi(ref _moveZValueSubInteractable, "Follow/Group/Pos/MoveZValueSub");

        BindUi(ref _moveZValueSubPressableButtonHoloLens2, "Follow/Group/Pos/MoveZValueSub");

        BindUi(ref _rotXValue, "Follow/Group/Rot/RotXValue");

        BindUi(ref _rotYValue, "Follow/Group/Rot/RotYValue");

        BindUi(ref _rotZValue, "Follow/Group/Rot/RotZValue");

        BindUi(ref _rotXValueAddInteractable, "Follow/Group/Rot/RotXValueAdd");

        BindUi(ref _rotXValueAddPressableButtonHoloLens2, "Follow/Group/Rot/RotXValueAdd");

        BindUi(ref _rotXValueSubInteractable, "Follow/Group/Rot/RotXValueSub");

        BindUi(ref _rotXValueSubPressableButtonHoloLens2, "Follow/Group/Rot/RotXValueSub");

        BindUi(ref _rotYValueAddInteractable, "Follow/Group/Rot/RotYValueAdd");

        BindUi(ref _rotYValueAddPressableButtonHoloLens2, "Follow/Group/Rot/RotYValueAdd");

        BindUi(ref _rotYValueSubInteractable, "Follow/Group/Rot/RotYValueSub");

        BindUi(ref _rotYValueSubPressableButtonHoloLens2, "Follow/Group/Rot/RotYValueSub");

        BindUi(ref _rotZValueAddInteractable, "Follow/Group/Rot/RotZValueAdd");

        BindUi(ref _rotZValueAddPressableButtonHoloLens2, "Follow/Group/Rot/RotZValueAdd");

        BindUi(ref _rotZValueSubInteractable, "Follow/Group/Rot/RotZValueSub");

        BindUi(ref _rotZValueSubPressableButtonHoloLens2, "Follow/Group/Rot/RotZValueSub");

        BindUi(ref _scaleXValue, "Follow/Group/Scale/ScaleXValue");

        BindUi(ref _scaleYValue, "Follow/Group/Scale/ScaleYValue");

        BindUi(ref _scaleZValue, "Follow/Group/Scale/ScaleZValue");

        BindUi(ref _scaleXValueAddInteractable, "Follow/Group/Scale/ScaleXValueAdd");

        BindUi(ref _scaleXValueAddPressableButtonHoloLens2, "Follow/Group/Scale/ScaleXValueAdd");

        BindUi(ref _scaleXValueSubInteractable, "Follow/Group/Scale/ScaleXValueSub");

        BindUi(ref _scaleXValueSubPressableButtonHoloLens2, "Follow/Group/Scale/ScaleXValueSub");

        BindUi(ref _scaleYValueAddInteractable, "Follow/Group/Scale/ScaleYValueAdd");

        BindUi(ref _scaleYValueAddPressableButtonHoloLens2, "Follow/Group/Scale/ScaleYValueAdd");

        BindUi(ref _scaleYValueSubInteractable, "Follow/Group/Scale/ScaleYValueSub");

        BindUi(ref _scaleYValueSubPressableButtonHoloLens2, "Follow/Group/Scale/ScaleYValueSub");

        BindUi(ref _scaleZValueAddInteractable, "Follow/Group/Scale/ScaleZValueAdd");

        BindUi(ref _scaleZValueAddPressableButtonHoloLens2, "Follow/Group/Scale/ScaleZValueAdd");

        BindUi(ref _scaleZValueSubInteractable, "Follow/Group/Scale/ScaleZValueSub");

        BindUi(ref _scaleZValueSubPressableButtonHoloLens2, "Follow/Group/Scale/ScaleZValueSub");

        // The UnSelect and Select images are siblings of the coefficient button inside each
        // CoefficientN group.
        BindUi(ref _coefficient1UnSelect, "Follow/Coefficient/CoefficientGroup/Coefficient1/Coefficient1UnSelect");

        BindUi(ref _coefficient1Select, "Follow/Coefficient/CoefficientGroup/Coefficient1/Coefficient1Select");

        BindUi(ref _coefficient1Interactable, "Follow/Coefficient/CoefficientGroup/Coefficient1/Coefficient1");

        BindUi(ref _coefficient1PressableButtonHoloLens2, "Follow/Coefficient/CoefficientGroup/Coefficient1/Coefficient1");

        BindUi(ref _coefficient2UnSelect, "Follow/Coefficient/CoefficientGroup/Coefficient2/Coefficient2UnSelect");

        BindUi(ref _coefficient2Select, "Follow/Coefficient/CoefficientGroup/Coefficient2/Coefficient2Select");

        BindUi(ref _coefficient2Interactable, "Follow/Coefficient/CoefficientGroup/Coefficient2/Coefficient2");

        BindUi(ref _coefficient2PressableButtonHoloLens2, "Follow/Coefficient/CoefficientGroup/Coefficient2/Coefficient2");

        BindUi(ref _coefficient3UnSelect, "Follow/Coefficient/CoefficientGroup/Coefficient3/Coefficient3UnSelect");

        BindUi(ref _coefficient3Select, "Follow/Coefficient/CoefficientGroup/Coefficient3/Coefficient3Select");

        BindUi(ref _coefficient3Interactable, "Follow/Coefficient/CoefficientGroup/Coefficient3/Coefficient3");

        BindUi(ref _coefficient3PressableButtonHoloLens2, "Follow/Coefficient/CoefficientGroup/Coefficient3/Coefficient3");

        BindUi(ref _coefficient4UnSelect, "Follow/Coefficient/CoefficientGroup/Coefficient4/Coefficient4UnSelect");

        BindUi(ref _coefficient4Select, "Follow/Coefficient/CoefficientGroup/Coefficient4/Coefficient4Select");

        BindUi(ref _coefficient4Interactable, "Follow/Coefficient/CoefficientGroup/Coefficient4/Coefficient4");

        BindUi(ref _coefficient4PressableButtonHoloLens2, "Follow/Coefficient/CoefficientGroup/Coefficient4/Coefficient4");

        BindUi(ref _showUnSelect, "Follow/Env/Show/ShowUnSelect");

        BindUi(ref _showSelect, "Follow/Env/Show/ShowSelect");

        BindUi(ref _showInteractable, "Follow/Env/Show/Show");

        BindUi(ref _showPressableButtonHoloLens2, "Follow/Env/Show/Show");

        BindUi(ref _hideUnSelect, "Follow/Env/Hide/HideUnSelect");

        BindUi(ref _hideSelect, "Follow/Env/Hide/HideSelect");

        BindUi(ref _hideInteractable, "Follow/Env/Hide/Hide");

        BindUi(ref _hidePressableButtonHoloLens2, "Follow/Env/Hide/Hide");

        BindUi(ref _closeUnSelect, "Follow/CloseUnSelect");

        BindUi(ref _closeSelect, "Follow/CloseSelect");

        BindUi(ref _closeInteractable, "Follow/Close");

        BindUi(ref _closePressableButtonHoloLens2, "Follow/Close");
    }

    protected override void InitListener()
    {
    }

    #endregion Binding

    /// <summary>
    /// Rebuilds all nine labels from envMoveData. It is marked as a listener event so other code
    /// can refresh the panel after changing the data.
    /// </summary>
    [AddListenerEvent]
    private void UpdateUI()
    {
        // Dividing by 10000f turns the stored count into world units; posx -12500 is shown as
        // -1.25. ToString formats with the current culture.
        _moveXValue.text = (envMoveData.posx / 10000f).ToString();

        _moveYValue.text = (envMoveData.posy / 10000f).ToString();

        _moveZValue.text = (envMoveData.posz / 10000f).ToString();

        // Rotation labels show degrees; rotx 900000 is shown as 90.
        _rotXValue.text = (envMoveData.rotx / 10000f).ToString();

        _rotYValue.text = (envMoveData.roty / 10000f).ToString();

        _rotZValue.text = (envMoveData.rotz / 10000f).ToString();

        _scaleXValue.text = (envMoveData.scalex / 10000f).ToString();

        _scaleYValue.text = (envMoveData.scaley / 10000f).ToString();

        _scaleZValue.text = (envMoveData.scalez / 10000f).ToString();
    }

    /// <summary>
    /// Applies envMoveData to the Env transform. It is a listener event, so it can run before Init
    /// has cached env.
    /// </summary>
    [AddListenerEvent]
    private void ChangeEnvPos()
    {
        // Fetches the Env transform on demand when this method runs before Init has set it.
        if (env == null)
            env = GetEntity<EntityItem>("Env").transform;

        // Position is an offset from the scan origin. With posx 25000 and scanQrCodePos.x 1.2,
        // env.position.x becomes 3.7.
        env.position = new Vector3(envMoveData.posx / 10000f, envMoveData.posy / 10000f, envMoveData.posz / 10000f) + scanQrCodePos;

        // Rotation is absolute world Euler angles and does not depend on scanQrCodePos; roty
        // 450000 gives a 45 degree yaw.
        env.eulerAngles = new Vector3(envMoveData.rotx / 10000f, envMoveData.roty / 10000f, envMoveData.rotz / 10000f);

        // Scale is local. The above-zero guard on steps down keeps stepped scale values positive,
        // and scalex 10000 gives a scale of 1.
        env.localScale = new Vector3(envMoveData.scalex / 10000f, envMoveData.scaley / 10000f, envMoveData.scalez / 10000f);
    }

    /// <summary>
    /// Stores the origin for later ChangeEnvPos calls; Env moves only when ChangeEnvPos runs next,
    /// for example on the next Move tick.
    /// </summary>
    [AddListenerEvent]
    private void SetScanQrCodePos(Vector3 pos)
    {
        scanQrCodePos = pos;
    }
}
