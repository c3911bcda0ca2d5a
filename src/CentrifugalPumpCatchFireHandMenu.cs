/*
 * Drives the hand-attached menu of the centrifugal pump fire drill, which holds a return button
 * and a device fine-tuning button. InitView binds the button images and MRTK components by child
 * name. Init then wires each button's hover, press and release callbacks through
 * MRTKButtonListener and hides the fine-tuning button. FirstScan, reached through the IQRCode
 * interface, sets isScanning and reveals fine-tuning, which toggles the EnvMove view. What return
 * does depends on isScanning, the operation mode and the submit component's submitting and
 * submitted flags: it loads the SelectModel scene, starts the score upload, or does nothing.
 */
using VallezaFramework;
using System;
using Cysharp.Threading.Tasks;
using Microsoft.MixedReality.Toolkit.Input;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireHandMenu: BaseWindow,IQRCode
{
    #region 生成代码

    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _deviceFineTuningUnSelect;
    private Image _deviceFineTuningSelect;
    private GameObject _deviceFineTuning;
    private Interactable _deviceFineTuningInteractable;
    private PressableButtonHoloLens2 _deviceFineTuningPressableButtonHoloLens2;

    #endregion

    #region 配置字段

    /// <summary>
    /// Set true by FirstScan; while it is false, releasing return leaves for the SelectModel scene
    /// whatever the operation mode is.
    /// </summary>
    [SerializeField]private bool isScanning;

    #endregion

    public override void Init()
    {
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        MRTKButtonListener.AddListener(_deviceFineTuningInteractable, _deviceFineTuningPressableButtonHoloLens2,OnDeviceFineTuningEnter, OnDeviceFineTuningExit,OnDeviceFineTuningPressed,OnDeviceFineTuningRelease);
        // The fine-tuning button starts hidden, and within this class only FirstScan shows it
        // again.
        DisPlayObj(false,_deviceFineTuningUnSelect.gameObject, _deviceFineTuning);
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
        // A release counts only while the button still has focus or is being touched, so letting
        // go after the hand has moved off the button does nothing.
        if (!_deviceFineTuningInteractable.HasFocus && !_deviceFineTuningPressableButtonHoloLens2.IsTouching)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Waits 245 ms after the unpress sound starts before acting on the release.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Toggles EnvMove: hides it when it is currently shown, otherwise shows it.
        if (GetViewState(typeof(EnvMove)))
        {
            HideView(typeof(EnvMove));
        }
        else
        {
            ShowView(typeof(EnvMove));
        }
    }
    
    /// <summary>
    /// Invoked through ListenerFrameComponent by the scene start component. Reparents the menu
    /// under the HandMenuCanvas entity and resets its local position, rotation and scale, so it
    /// sits at the canvas origin at unit size.
    /// </summary>
    [AddListenerEvent]
    private void MoveToHandMenuCanvas()
    {
        transform.SetParent(GetEntity("HandMenuCanvas").transform);
        transform.localPosition = new Vector3(0,0, 0);
        transform.localRotation = Quaternion.identity;
        transform.localScale = new Vector3(1, 1, 1);
    }
    protected override void InitView()
    {
        BindUi(ref _returnUnSelect,"ReturnUnSelect");
        BindUi(ref _returnSelect,"ReturnSelect");
        // The Interactable and the PressableButtonHoloLens2 are both taken from the same Return
        // child, and the release handler checks both.
        BindUi(ref _returnInteractable,"Return");
        BindUi(ref _returnPressableButtonHoloLens2,"Return");
        BindUi(ref _deviceFineTuningUnSelect,"DeviceFineTuningUnSelect");
        BindUi(ref _deviceFineTuningSelect,"DeviceFineTuningSelect");
        BindUi(ref _deviceFineTuning,"DeviceFineTuning");
        BindUi(ref _deviceFineTuningInteractable,"DeviceFineTuning");
        BindUi(ref _deviceFineTuningPressableButtonHoloLens2,"DeviceFineTuning");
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
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Before any QR scan, return goes straight back to model selection. The
        // SceneAssetBundleLoad check skips this when the loading view is already up, so a second
        // release does not start another load.
        if (!isScanning)
        { 
            if (GetViewState(typeof(SceneAssetBundleLoad)))
            {
                return;
            }
            HideAllView();
            DisplayEntity(false,"Env");
            ShowView(typeof(SceneAssetBundleLoad));
            SceneLoad("SelectModel");
            return;
        }
        switch (RuntimeDataFrameComponent.Instance.operationModel)
        {
            case RuntimeDataFrameComponent.OperationModel.PracticeMode:
                HideAllView();
                DisplayEntity(false,"Env");
                ShowView(typeof(SceneAssetBundleLoad));
                SceneLoad("SelectModel");
                break;
            // In assessment mode the first release uploads the current score. Once the upload has
            // finished, a later release leaves for SelectModel. A release while the upload is
            // still running falls through both checks and does nothing.
            case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
                if (!ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() && !ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
                {
                    ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.OnSubmit();
                    break;
                }

                if (!ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() && ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
                {
                    HideAllView();
                    DisplayEntity(false,"Env");
                    ShowView(typeof(SceneAssetBundleLoad));
                    SceneLoad("SelectModel");
                }
                break;
            // With no operation mode selected, return does nothing after a scan.
            case RuntimeDataFrameComponent.OperationModel.None:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Called on the first QR scan. Switches return to its mode-dependent behaviour and shows the
    /// fine-tuning button that Init hid.
    /// </summary>
    public void FirstScan(string scanContent)
    {
        isScanning = true;
        DisPlayObj(true,_deviceFineTuningUnSelect.gameObject, _deviceFineTuning.gameObject);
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
