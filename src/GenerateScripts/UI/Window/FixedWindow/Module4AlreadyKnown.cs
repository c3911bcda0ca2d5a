/*
 * Intro dialog for module 4 with a single AlreadyKnown button. Init waits one frame, plays a voice
 * clip chosen by the run mode, and then wires the button. Releasing the button records
 * isAlreadyKnown, calls SetOpen(true) on the player-position component, hides this dialog and
 * shows the hand menu's inspection tab. It then opens InspectionTable3, and in assessment mode
 * also opens Module4Countdown.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module4AlreadyKnown : BaseWindow
{
    private Image _alreadyKnownUnSelect;
    private Image _alreadyKnownSelect;
    private Interactable _alreadyKnownInteractable;
    private PressableButtonHoloLens2 _alreadyKnownPressableButtonHoloLens2;

    /// <summary>
    /// Set to true on release and not reset in this class; other code reads it through
    /// GetIsAlreadyKnown.
    /// </summary>
    private bool isAlreadyKnown = false;

    public override async void Init()
    {
        // The button listener is added only after this one-frame wait, so the button does not
        // respond during the frame in which Init runs.
        await UniTask.NextFrame();
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode)
        {
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放14");

        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            AudioFrameComponent.Instance.PlayEffectAudio("考语音播放28");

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

    void OnAlreadyKnownPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnAlreadyKnownRelease()
    {
        // A release is ignored when the button has neither focus nor a touch.
        if (!_alreadyKnownInteractable.HasFocus && !_alreadyKnownPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        isAlreadyKnown = true;
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(true);
        HideThisView();
        ListenerFrameComponent.Instance.module4HandMenu.ShowInspectionTab();
        ShowView(typeof(InspectionTable3));
        // Only assessment mode opens the countdown; in practice mode this window starts no timer.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            ShowView(typeof(Module4Countdown));
        }
    }

    /// <summary>
    /// 定义了Ui要怎么加载,帮助ui去给自己的字段赋值(将父级上需要引用的子对象挂载到字段上)
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _alreadyKnownUnSelect, "DialogSmall/AlreadyKnownUnSelect");
        BindUi(ref _alreadyKnownSelect, "DialogSmall/AlreadyKnownSelect");
        BindUi(ref _alreadyKnownInteractable, "DialogSmall/AlreadyKnown");
        BindUi(ref _alreadyKnownPressableButtonHoloLens2, "DialogSmall/AlreadyKnown");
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
