/*
 * Hand menu for module 4 with three MRTK buttons: inspection table, device fine tuning and return.
 * Each button swaps its select and unselect images on hover and plays a press sound. On release it
 * checks that the hand is still on the button, plays the unpress sound and waits 245 ms before
 * acting. The inspection table and fine tuning buttons toggle their windows. Return leaves for the
 * SelectModel scene, but after a QR scan in assessment mode it first submits the score. The shared
 * `isScanning` flag is set by `FirstScan` and decides which return path runs. Event handlers
 * reveal the hidden buttons later.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module4HandMenu : BaseWindow,IQRCode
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
    /// 是否正在扫描
    /// </summary>
    bool isScanning = false;

    /// <summary>
    /// Hovering, pressing and releasing each button call the matching handler below. The fine
    /// tuning and inspection table buttons start hidden. The fine tuning button is shown again by
    /// FirstScan and the inspection table button by ShowInspectionTab.
    /// </summary>
    public override void Init()
    {
        MRTKButtonListener.AddListener(_inspectionTableInteractable, _inspectionTablePressableButtonHoloLens2, OnInspectionTableEnter, OnInspectionTableExit, OnInspectionTablePressed, OnInspectionTableReleased);
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        MRTKButtonListener.AddListener(_deviceFineTuningInteractable, _deviceFineTuningPressableButtonHoloLens2, OnDeviceFineTuningEnter, OnDeviceFineTuningExit, OnDeviceFineTuningPressed, OnDeviceFineTuningRelease);

        DisPlayObj(false, _deviceFineTuningUnSelect.gameObject,_deviceFineTuning);
        DisPlayObj(false, _inspectionTableUnSelect.gameObject, _inspectionTable);
    }

    /// <summary>
    /// 移动到手部菜单
    /// </summary>
    [AddListenerEvent]
    private void MoveToHandMenuCanvas()
    {
        // After reparenting, the local position, rotation and scale are reset so the menu sits
        // exactly at the canvas origin.
        this.transform.SetParent(GetEntity("HandMenuCanvas").transform);
        this.transform.localPosition = new Vector3(0, 0, 0);
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = new Vector3(1, 1, 1);
    }
    #region 设备调式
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
        // The release is ignored only when the button neither has focus nor is being touched, so
        // letting go away from the button does nothing.
        if (!_deviceFineTuningInteractable.HasFocus && !_deviceFineTuningPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The window toggle happens 245 ms after the unpress sound starts. The same delay is used
        // by every release handler in this file.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Each valid release flips the EnvMove window: hidden if showing, shown if hidden.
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

    #region 巡检表
    private void OnInspectionTableEnter()
    {
        DisPlayObj(true, _inspectionTableSelect);
        DisPlayObj(false, _inspectionTableUnSelect);
    }
    private void OnInspectionTableExit()
    {
        DisPlayObj(false, _inspectionTableSelect);
        DisPlayObj(true, _inspectionTableUnSelect);
    }
    private void OnInspectionTablePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnInspectionTableReleased()
    {
        if (!_inspectionTableInteractable.HasFocus && !_inspectionTablePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));

        if (GetViewState(typeof(InspectionTable3)))
        {
            HideView(typeof(InspectionTable3));
        }
        else
        {
            ShowView(typeof(InspectionTable3));
            // After opening, the inspection table follows the user for half a second, then
            // following is switched off. The panel therefore lands near the user and then stays
            // put.
            ListenerFrameComponent.Instance.inspectionTable3.OnOpenFollow();
            await UniTask.Delay(TimeSpan.FromSeconds(0.5));
            ListenerFrameComponent.Instance.inspectionTable3.OnCloseFollow();
        }
    }
    #endregion 

    #region 返回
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
        // Before any QR scan, Return always leaves for SelectModel, whatever the operation mode.
        if (!isScanning)
        {
            // If the loading window is already visible, a load is in progress, so repeated presses
            // do not start another scene load.
            if (GetViewState(typeof(SceneAssetBundleLoad)))
            {
                return;
            }
            HideAllView();
            DisplayEntity(false, "Env");
            ShowView(typeof(SceneAssetBundleLoad));
            SceneLoad("SelectModel");
        }
        else
        {
            //考核模式下的返回
            if (RuntimeDataFrameComponent.Instance.operationModel == VallezaFramework.RuntimeDataFrameComponent.OperationModel.AssessmentMode)
            {
                //如果没有提交成绩且不处于提交成绩状态-》提交成绩
                if (!ListenerFrameComponent.Instance.module4SubmitSceneComponent.GetIsSubmiting()&&!ListenerFrameComponent.Instance.module4SubmitSceneComponent.GetIsSubmitOver())
                {
                    // This is the first Return in assessment mode when no submit has run. It hides
                    // every window and starts the upload, then returns without leaving the scene.
                    // A later press after the upload completes takes the exit branch below. While
                    // an upload is running, neither branch matches and the press does nothing.
                    HideAllView();
                    ListenerFrameComponent.Instance.module4SubmitSceneComponent.OnSubmit();
                    return;
                }
                //如果不在提交中且已提交完成
                if (!ListenerFrameComponent.Instance.module4SubmitSceneComponent.GetIsSubmiting() && ListenerFrameComponent.Instance.module4SubmitSceneComponent.GetIsSubmitOver())
                {
                    if (GetViewState(typeof(SceneAssetBundleLoad)))
                    {
                        return;
                    }
                    HideAllView();
                    DisplayEntity(false, "Env");
                    ShowView(typeof(SceneAssetBundleLoad));
                    SceneLoad("SelectModel");
                }
            }
            else
            {               
                // In any mode other than assessment, Return leaves directly, as before a scan.
                if (GetViewState(typeof(SceneAssetBundleLoad)))
                {
                    return;
                }              
                HideAllView();
                DisplayEntity(false, "Env");
                ShowView(typeof(SceneAssetBundleLoad));
                SceneLoad("SelectModel");
            }
        }
       
    }
    #endregion

    protected override void InitView()
    {
        // "InspectionTable", "Return" and "DeviceFineTuning" are each bound several times. The
        // same object supplies the GameObject, Interactable and PressableButtonHoloLens2 where
        // those fields exist.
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

    protected override void InitListener()
    {
    }

    /// <summary>
    /// 显示巡检表Tab
    /// </summary>
    [AddListenerEvent]
    void ShowInspectionTab()
    {
        // This reveals the inspection table button that Init hid.
        DisPlayObj(true, _inspectionTableUnSelect.gameObject, _inspectionTable);
    }


    #region 二维码监听

    public void FirstScan(string scanContent)
    {
        // Setting the flag switches Return to the assessment-aware path and reveals the fine
        // tuning button that Init hid.
        isScanning = true;
        DisPlayObj(true, _deviceFineTuningUnSelect.gameObject, _deviceFineTuning.gameObject);
    }

    /// <summary>
    /// The remaining IQRCode callbacks do nothing for this menu.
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
    #endregion
}
