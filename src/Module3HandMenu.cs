/*
 * Hand-attached menu for module three with three MRTK buttons: inspection table, device fine
 * tuning and return. InitView binds images and button components by child name, and Init registers
 * the hover, press and release callbacks and hides the inspection and fine-tuning buttons. Those
 * buttons reappear through ShowInspectionTab and FirstScan; FirstScan also sets isScanning, which
 * changes what the return button does. On hover, each button swaps a selected image for an
 * unselected one. Each plays press and unpress sounds, and on a valid release waits 245 ms before
 * toggling a view or leaving the scene.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using QRCodeSample;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module3HandMenu : BaseWindow,IQRCode
{
    private Image _inspectionTableUnSelect;
    private Image _inspectionTableSelect;
    private GameObject _inspectionTable;
    private Interactable _inspectionTableInteractable;
    private PressableButtonHoloLens2 _inspectionTablePressableButtonHoloLens2;
    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _deviceFineTuningUnSelect;
    private Image _deviceFineTuningSelect;
    private GameObject _deviceFineTuning;
    private Interactable _deviceFineTuningInteractable;
    private PressableButtonHoloLens2 _deviceFineTuningPressableButtonHoloLens2;

    /// <summary>
    /// Stays false until FirstScan runs; once true, the return button goes through the
    /// submission-aware path instead of leaving directly.
    /// </summary>
    private bool isScanning = false;

    /// <summary>
    /// 初始化PlayerUI
    /// </summary>
    public override void Init()
    {
        MRTKButtonListener.AddListener(_inspectionTableInteractable, _inspectionTablePressableButtonHoloLens2,
            OnInspectionTableEnter, OnInspectionTableExit, OnInspectionTablePressed,
            OnInspectionTableReleased);
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter,
            OnReturnExit, OnReturnPressed,
            OnReturnRelease);
        MRTKButtonListener.AddListener(_deviceFineTuningInteractable, _deviceFineTuningPressableButtonHoloLens2,
            OnDeviceFineTuningEnter, OnDeviceFineTuningExit, OnDeviceFineTuningPressed,
            OnDeviceFineTuningRelease);
        // Hides the fine-tuning and inspection buttons together with their unselected images, so
        // they stay hidden until FirstScan and ShowInspectionTab show them again.
        DisPlayObj(false,_deviceFineTuningUnSelect.gameObject,_deviceFineTuning);
        DisPlayObj(false,_inspectionTableUnSelect.gameObject,_inspectionTable);
    }

    /// <summary>
    /// 傍观者跟随预制体的模式时执行
    /// </summary>
    [AddListenerEvent]
    private void MoveToHandMenuCanvas()
    {
        // Reparents the menu under the HandMenuCanvas entity and resets local position, rotation
        // and scale, so it sits at the canvas origin at unit size whatever transform it had
        // before.
        transform.SetParent(GetEntity("HandMenuCanvas").transform);
        transform.localPosition = new Vector3(0f, 0f, 0f);
        transform.localRotation = Quaternion.identity;
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    #region 切换抓握模式

    /// <summary>
    /// Hover enter shows the selected image and hides the unselected one, and exit reverses this;
    /// the inspection and return buttons follow the same pattern.
    /// </summary>
    private void OnDeviceFineTuningEnter()
    {
        DisPlayObj(true,_deviceFineTuningSelect);
        DisPlayObj(false,_deviceFineTuningUnSelect);
    }

    private void OnDeviceFineTuningExit()
    {
        DisPlayObj(false,_deviceFineTuningSelect);
        DisPlayObj(true,_deviceFineTuningUnSelect);
    }

    private void OnDeviceFineTuningPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnDeviceFineTuningRelease()
    {
        // A release only counts while the button still has focus or is being touched; a release
        // after the hand has moved away returns without sound or action.
        if (_deviceFineTuningInteractable.HasFocus == false &&
            _deviceFineTuningPressableButtonHoloLens2.IsTouching == false)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // After the unpress sound it waits 245 ms, then toggles EnvMove: hidden if it is visible,
        // shown otherwise.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        if (GetViewState(typeof(EnvMove)))
        {
            HideView(typeof(EnvMove));
        }
        else
        {
            ShowView(typeof(EnvMove));
        }
    }

    #endregion

    #region 检查面板跟随

    private void OnInspectionTableEnter()
    {
        DisPlayObj(true,_inspectionTableSelect);
        DisPlayObj(false,_inspectionTableUnSelect);
    }

    private void OnInspectionTableExit()
    {
        DisPlayObj(false,_inspectionTableSelect);
        DisPlayObj(true,_inspectionTableUnSelect);
    }

    private void OnInspectionTablePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnInspectionTableReleased()
    {
        if (_inspectionTableInteractable.HasFocus == false &&
            _inspectionTablePressableButtonHoloLens2.IsTouching == false)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Toggles InspectionTable2; when showing it, it calls OnOpenFollow on the table and calls
        // OnCloseFollow half a second later.
        if (GetViewState(typeof(InspectionTable2)))
        {
            HideView(typeof(InspectionTable2));
        }
        else
        {
            ShowView(typeof(InspectionTable2));
            ListenerFrameComponent.Instance.inspectionTable2.OnOpenFollow();
            await UniTask.Delay(TimeSpan.FromSeconds(0.5));
            ListenerFrameComponent.Instance.inspectionTable2.OnCloseFollow();
        }
    }

    #endregion

    #region 返回按钮

    private void OnReturnEnter()
    {
        DisPlayObj(true,_returnSelect);
        DisPlayObj(false,_returnUnSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false,_returnSelect);
        DisPlayObj(true,_returnUnSelect);
    }

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        if (_returnInteractable.HasFocus == false &&
            _returnPressableButtonHoloLens2.IsTouching == false)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        //第一次返回
        if (!isScanning)
        {
            // If the loading view is already visible, a load is under way, so a repeated press
            // returns instead of starting a second load.
            if (GetViewState(typeof(SceneAssetBundleLoad)))
                return;
            // Hides all views, hides the Env entity, shows the loading view and then loads
            // SelectModel; the other two leaving branches repeat this order.
            HideAllView();
            DisplayEntity(false, "Env");
            ShowView(typeof(SceneAssetBundleLoad));
            SceneLoad("SelectModel");
        }
        else
        {
            // In assessment mode, return works in two steps. The first press, made while not
            // submitting and not finished, hides all views and starts the submission. Presses made
            // during the upload match neither branch and do nothing. Once the submission is over,
            // a press leaves the scene.
            if (RuntimeDataFrameComponent.Instance.operationModel ==
                RuntimeDataFrameComponent.OperationModel.AssessmentMode)
            {
                if (!ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetIsSubmiting() &&
                    !ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetIsSubmitOver())
                {
                    HideAllView();
                    ListenerFrameComponent.Instance.module3SubmitSceneComponent.OnSubmit();
                }
                else if (!ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetIsSubmiting() &&
                         ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetIsSubmitOver())
                {
                    if (GetViewState(typeof(SceneAssetBundleLoad)))
                        return;
                    HideAllView();
                    DisplayEntity(false, "Env");
                    ShowView(typeof(SceneAssetBundleLoad));
                    SceneLoad("SelectModel");
                }
            }
            else
            {
                // Modes other than assessment leave without submitting.
                if (GetViewState(typeof(SceneAssetBundleLoad)))
                    return;
                HideAllView();
                DisplayEntity(false, "Env");
                ShowView(typeof(SceneAssetBundleLoad));
                SceneLoad("SelectModel");
            }
        }
    }

    #endregion

    /// <summary>
    /// 初始化View层级的UI控件
    /// </summary>
    protected override void InitView()
    {
        // The same child name is bound as a GameObject, an Interactable and a
        // PressableButtonHoloLens2, and Init relies on all three being bound.
        BindUi(ref _inspectionTableUnSelect, "InspectionTableUnSelect");
        BindUi(ref _inspectionTableSelect, "InspectionTableSelect");
        BindUi(ref _inspectionTable, "InspectionTable");
        BindUi(ref _inspectionTableInteractable, "InspectionTable");
        BindUi(ref _inspectionTablePressableButtonHoloLens2, "InspectionTable");

        BindUi(ref _returnUnSelect, "ReturnUnSelect");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");

        BindUi(ref _deviceFineTuningUnSelect, "DeviceFineTuningUnSelect");
        BindUi(ref _deviceFineTuningSelect, "DeviceFineTuningSelect");
        BindUi(ref _deviceFineTuning, "DeviceFineTuning");
        BindUi(ref _deviceFineTuningInteractable, "DeviceFineTuning");
        BindUi(ref _deviceFineTuningPressableButtonHoloLens2, "DeviceFineTuning");
    }

    /// <summary>
    /// 监听Gameobject事件
    /// </summary>
    protected override void InitListener()
    {
    }

    /// <summary>
    /// 检查第一次扫码，显示检查面板
    /// </summary>
    [AddListenerEvent]
    private void ShowInspectionTab()
    {
        // Shows the inspection-table button in its unselected state; hovering then swaps the
        // images.
        DisPlayObj(true, _inspectionTableUnSelect.gameObject, _inspectionTable);
    }




    public void FirstScan(string scanContent)
    {
        // Records that a scan has happened, so return now considers submission, and reveals the
        // fine-tuning button.
        isScanning = true;
        DisPlayObj(true, _deviceFineTuningUnSelect.gameObject, _deviceFineTuning.gameObject);
    }
    /// <summary>
    /// The remaining IQRCode callbacks have empty bodies, so later scans, recognition results and
    /// QR content change nothing here.
    /// </summary>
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
