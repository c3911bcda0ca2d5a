/*
 * Intro dialog for the inspection step that plays a mode-specific voice clip and waits for the
 * user to acknowledge it. Pressing the button records the acknowledgement, enables the player area
 * check, shows the inspection tab in the hand menu and opens InspectionTable1, adding
 * Module2Countdown in assessment mode. GetIsAlreadyKnown exposes the recorded flag through the
 * listener framework.
 */
using System;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.Events;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module2AlreadyKnown : BaseWindow
{
    private Image _alreadyKnownUnSelect;
    private Image _alreadyKnownSelect;
    private Interactable _alreadyKnownInteractable;
    private PressableButtonHoloLens2 _alreadyKnownPressableButtonHoloLens2;

    private bool isAlreadyKnown;

    public override async void Init()
    {
        // Waits one frame before playing audio and registering the button, so the button has no
        // listener until then.
        await UniTask.NextFrame();
        // Only practice and assessment modes play a clip; any other mode goes straight to
        // registering the listener.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode)
        {
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放10");
        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            AudioFrameComponent.Instance.PlayEffectAudio("考语音播放24");
        }

        MRTKButtonListener.AddListener(_alreadyKnownInteractable, _alreadyKnownPressableButtonHoloLens2, OnAlreadyKnownEnter, OnAlreadyKnownExit, OnAlreadyKnownPressed, OnAlreadyKnownRelease);
    }

    private void OnAlreadyKnownEnter()
    {
        DisPlayObj(true, _alreadyKnownSelect);
        DisPlayObj(false, _alreadyKnownUnSelect);
    }

    private void OnAlreadyKnownExit()
    {
        DisPlayObj(false, _alreadyKnownSelect);
        DisPlayObj(true, _alreadyKnownUnSelect);
    }

    private void OnAlreadyKnownPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnAlreadyKnownRelease()
    {
        if (!_alreadyKnownInteractable.HasFocus && !_alreadyKnownPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Set before the views change and never cleared by this class, so GetIsAlreadyKnown stays
        // true after the first press.
        isAlreadyKnown = true;
        // Opening the area check lets PlayerPosSceneComponent start showing the designated-area
        // warning, subject to its other conditions.
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(true);
        ListenerFrameComponent.Instance.module2HandMenu.ShowInspectionTab();
        HideThisView();
        ShowView(typeof(InspectionTable1));
        // Assessment mode adds a countdown window alongside the table.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            ShowView(typeof(Module2Countdown));
        }
    }

    protected override void InitView()
    {
        this.BindUi<Image>(ref _alreadyKnownUnSelect, "DialogSmall/AlreadyKnownUnSelect");
        this.BindUi<Image>(ref _alreadyKnownSelect, "DialogSmall/AlreadyKnownSelect");
        this.BindUi<Interactable>(ref _alreadyKnownInteractable, "DialogSmall/AlreadyKnown");
        this.BindUi<PressableButtonHoloLens2>(ref _alreadyKnownPressableButtonHoloLens2, "DialogSmall/AlreadyKnown");
    }

    protected override void InitListener()
    {
    }

    [AddListenerEvent]
    private bool GetIsAlreadyKnown()
    {
        return isAlreadyKnown;
    }
}
