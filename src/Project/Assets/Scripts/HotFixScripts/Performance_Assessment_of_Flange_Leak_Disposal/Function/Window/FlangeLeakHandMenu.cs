/*
 * Hand menu window with two MRTK buttons, Return and device fine-tuning, each swapping select and
 * unselect images on hover and playing a sound on press and release. Fine-tuning stays hidden
 * until the first QR scan sets isScanning and reveals it, and releasing it toggles the EnvMove
 * window. What Return does depends on whether a scan has happened and on the operation mode. It
 * can reload the SelectModel scene, trigger the flange leak submission, or do nothing while a
 * submission is pending.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class FlangeLeakHandMenu : BaseWindow, IQRCode
{
    private Image _returnUnSelect;
    private Image _returnSelect;

    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    private Image _deviceFineTuningUnSelect;
    private Image _deviceFineTuningSelect;

    private GameObject _deviceFineTuning;

    private Interactable _deviceFineTuningInteractable;
    private PressableButtonHoloLens2 _deviceFineTuningPressableButtonHoloLens2;

    public override void Init()
    {
        // Each button is wired through MRTKButtonListener with enter, exit, press and release
        // callbacks, in that order.
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit,
            OnReturnPressed, OnReturnRelease);

        MRTKButtonListener.AddListener(_deviceFineTuningInteractable, _deviceFineTuningPressableButtonHoloLens2,
            OnDeviceFineTuningEnter, OnDeviceFineTuningExit, OnDeviceFineTuningPressed, OnDeviceFineTuningRelease);

        // Hides the fine-tuning button and its unselect image until FirstScan shows them.
        DisPlayObj(false, _deviceFineTuningUnSelect.gameObject, _deviceFineTuning);
    }

    private void OnDeviceFineTuningEnter()
    {
        DisPlayObj(true, _deviceFineTuningSelect);
        DisPlayObj(false, _deviceFineTuningUnSelect);
    }

    private void OnDeviceFineTuningExit()
    {
        DisPlayObj(false, _deviceFineTuningSelect);
        DisPlayObj(true, _deviceFineTuningUnSelect);
    }

    private void OnDeviceFineTuningPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnDeviceFineTuningRelease()
    {
        // A release counts only if the button still has focus or is being touched, so letting go
        // after moving away does nothing.
        if (!_deviceFineTuningInteractable.HasFocus &&
            !_deviceFineTuningPressableButtonHoloLens2.IsTouching)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Waits 1000 / 60 × 14.7 ≈ 245 ms, which is 14.7 frames at 60 fps, timed on the Update
        // loop. Because ignoreTimeScale is false, the wait scales with Time.timeScale.
        await UniTask.Delay(TimeSpan.FromMilliseconds(1000.0f / 60.0f * 14.7f), false,
            PlayerLoopTiming.Update);

        // Toggles EnvMove, hiding it if it is shown and showing it otherwise.
        if (GetViewState(typeof(EnvMove)))
        {
            HideView(typeof(EnvMove));
        }
        else
        {
            ShowView(typeof(EnvMove));
        }
    }

    [AddListenerEvent]
    private void MoveToHandMenuCanvas()
    {
        // Reparents the menu under HandMenuCanvas and resets its local position, rotation and
        // scale so it sits at the canvas origin.
        transform.SetParent(GetEntity("HandMenuCanvas").transform);
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localRotation = Quaternion.identity;
        transform.localScale = new Vector3(1, 1, 1);
    }

    protected override void InitView()
    {
        BindUi(ref _returnUnSelect, "ReturnUnSelect");
        BindUi(ref _returnSelect, "ReturnSelect");
        // Return and DeviceFineTuning each supply both an Interactable and a
        // PressableButtonHoloLens2 from the same object.
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");

        BindUi(ref _deviceFineTuningUnSelect, "DeviceFineTuningUnSelect");
        BindUi(ref _deviceFineTuningSelect, "DeviceFineTuningSelect");

        BindUi(ref _deviceFineTuning, "DeviceFineTuning");

        BindUi(ref _deviceFineTuningInteractable, "DeviceFineTuning");
        BindUi(ref _deviceFineTuningPressableButtonHoloLens2, "DeviceFineTuning");
    }

    protected override void InitListener()
    {
    }

    private void OnReturnEnter()
    {
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnUnSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnUnSelect);
    }

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        if (!_returnInteractable.HasFocus &&
            !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(TimeSpan.FromMilliseconds(1000.0f / 60.0f * 14.7f), false,
            PlayerLoopTiming.Update);

        // Before any QR scan, Return goes straight back to SelectModel. It returns early if the
        // loading window is already shown, which prevents a second scene load.
        if (!isScanning)
        {
            if (GetViewState(typeof(SceneAssetBundleLoad)))
            {
                return;
            }

            HideAllView();

            DisplayEntity(false, "Env");

            ShowView(typeof(SceneAssetBundleLoad));

            SceneLoad("SelectModel");
            return;
        }

        switch (RuntimeDataFrameComponent.Instance.operationModel)
        {
            case RuntimeDataFrameComponent.OperationModel.PracticeMode:
                HideAllView();

                DisplayEntity(false, "Env");

                ShowView(typeof(SceneAssetBundleLoad));

                SceneLoad("SelectModel");
                break;
            case RuntimeDataFrameComponent.OperationModel.AssessmentMode:

                // In assessment mode the first press submits when nothing has been submitted yet.
                if (!ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmiting() &&
                    !ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmitOver())
                {
                    ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.OnSubmit();
                    break;
                }
                else if (ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmiting() ||
                         !ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmitOver())
                {
                    break;
                }
                HideAllView();

                DisplayEntity(false, "Env");

                ShowView(typeof(SceneAssetBundleLoad));

                SceneLoad("SelectModel");
                break;
            // None mode ignores the press, and any other enum value throws
            // ArgumentOutOfRangeException.
            case RuntimeDataFrameComponent.OperationModel.None:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Set only by FirstScan and never cleared here, so after the first scan Return takes the
    /// mode-dependent path.
    /// </summary>
    private bool isScanning = false;

    public void FirstScan(string scanContent)
    {
        isScanning = true;
        // Reveals the fine-tuning button and the unselect image that Init hid.
        DisPlayObj(true, _deviceFineTuningUnSelect.gameObject, _deviceFineTuning.gameObject);
    }

    public void UpdateScan(string scanContent)
    {
    }

    public void IsRecogniszeSucceed(bool isRecogniszeSucceed)
    {
    }

    public void QRContent(string QRContent)
    {
    }
}
