/*
 * Confirmation dialog between the inspection table and the end of the module, with Sure and Cancel
 * buttons that share the same highlight, sound and release checks. Sure hides the dialog, turns
 * off the player area check, then branches on the run mode. Assessment hides every view and
 * submits the module, while practice plays a voice clip and shows InspectionTable1Finished. Cancel
 * brings back InspectionTable1 without scoring.
 */
using System;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using static VallezaFramework.RuntimeDataFrameComponent;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable1SubmitSure : BaseWindow
{
    private Image _sureUnSelect;
    private Image _sureSelect;
    private Image _cancelUnSelect;
    private Image _cancelSelect;
    private Interactable _sureInteractable;
    private PressableButtonHoloLens2 _surePressableButtonHoloLens2;
    private Interactable _cancelInteractable;
    private PressableButtonHoloLens2 _cancelPressableButtonHoloLens2;

    public override void Init()
    {
        MRTKButtonListener.AddListener(_sureInteractable, _surePressableButtonHoloLens2, OnSureEnter, OnSureExit, OnSurePressed, OnSureReleased);
        MRTKButtonListener.AddListener(_cancelInteractable, _cancelPressableButtonHoloLens2, OnCancelEnter, OnCancelExit, OnCancelPressed, OnCancelReleased);
    }

    private void OnSureEnter()
    {
        DisPlayObj(true, _sureSelect);
        DisPlayObj(false, _sureUnSelect);
    }

    private void OnSureExit()
    {
        DisPlayObj(false, _sureSelect);
        DisPlayObj(true, _sureUnSelect);
    }

    private void OnSurePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnSureReleased()
    {
        // Both release handlers act only while the button still has focus or a finger on it, and
        // wait 245 ms after the release sound.
        if (!_sureInteractable.HasFocus && !_surePressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        // Clearing the open flag makes PlayerPosSceneComponent hide the designated-area warning on
        // its next check outside assessment mode.
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(false);
        if (RuntimeDataFrameComponent.Instance.operationModel == OperationModel.AssessmentMode)
        {
            // HideAllView clears everything on screen before the module submission component takes
            // over; no finished window is shown in this mode.
            HideAllView();
            ListenerFrameComponent.Instance.module2SubmitSceneComponent.OnSubmit();
        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == OperationModel.PracticeMode)
        {
            // Plays a voice clip named by this string. With any mode other than practice or
            // assessment, only the hide and the open-flag change take effect.
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放11");
            ShowView(typeof(InspectionTable1Finished));
        }
    }

    private void OnCancelEnter()
    {
        DisPlayObj(true, _cancelSelect);
        DisPlayObj(false, _cancelUnSelect);
    }

    private void OnCancelExit()
    {
        DisPlayObj(false, _cancelSelect);
        DisPlayObj(true, _cancelUnSelect);
    }

    private void OnCancelPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnCancelReleased()
    {
        if (!_cancelInteractable.HasFocus && !_cancelPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Nothing here resets the table's selections.
        HideThisView();
        ShowView(typeof(InspectionTable1));
    }

    protected override void InitView()
    {
        this.BindUi<Image>(ref _sureUnSelect, "DialogSmall/SureUnSelect");
        this.BindUi<Image>(ref _sureSelect, "DialogSmall/SureSelect");
        this.BindUi<Image>(ref _cancelUnSelect, "DialogSmall/CancelUnSelect");
        this.BindUi<Image>(ref _cancelSelect, "DialogSmall/CancelSelect");
        this.BindUi<Interactable>(ref _sureInteractable, "DialogSmall/Sure");
        this.BindUi<PressableButtonHoloLens2>(ref _surePressableButtonHoloLens2, "DialogSmall/Sure");
        this.BindUi<Interactable>(ref _cancelInteractable, "DialogSmall/Cancel");
        this.BindUi<PressableButtonHoloLens2>(ref _cancelPressableButtonHoloLens2, "DialogSmall/Cancel");
    }

    protected override void InitListener()
    {
    }
}
