/*
 * Confirmation dialog shown after Submit in InspectionTable3. Sure hides this dialog, calls
 * SetOpen(false) on the player-position component, and then branches on the run mode. In
 * assessment mode it hides all views and starts module 4's submission; in practice mode it shows
 * InspectionTable3Finished and plays a voice clip. Cancel hides the dialog and shows the
 * inspection table again.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable3SubmitSure : BaseWindow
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
        // 监听方法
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
    void OnSurePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnSureReleased()
    {
        // A release is ignored when the button has neither focus nor a touch.
        if (!_sureInteractable.HasFocus && !_surePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        // This undoes the SetOpen(true) that Module4AlreadyKnown makes when it opens the
        // inspection table.
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(false);
        // In any mode other than these two, neither branch runs, and only this dialog ends up
        // hidden.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // All views are hidden before submission starts. Module4Countdown reaches the same
            // OnSubmit when its time runs out, but only if no submission is running or finished.
            HideAllView();
            ListenerFrameComponent.Instance.module4SubmitSceneComponent.OnSubmit();

        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode)
        {
            ShowView(typeof(InspectionTable3Finished));
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放15");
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
    void OnCancelPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnCancelReleased()
    {
        if (!_cancelInteractable.HasFocus && !_cancelPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        // Cancel returns to the table without submitting, and the SetOpen state is left unchanged.
        ShowView(typeof(InspectionTable3));
    }

    /// <summary>
    /// 定义了Ui要怎么加载,帮助ui去给自己的字段赋值(将父级上需要引用的子对象挂载到字段上)
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _sureUnSelect, "DialogSmall/SureUnSelect");
        BindUi(ref _sureSelect, "DialogSmall/SureSelect");
        BindUi(ref _cancelUnSelect, "DialogSmall/CancelUnSelect");
        BindUi(ref _cancelSelect, "DialogSmall/CancelSelect");
        BindUi(ref _sureInteractable, "DialogSmall/Sure");
        BindUi(ref _surePressableButtonHoloLens2, "DialogSmall/Sure");
        BindUi(ref _cancelInteractable, "DialogSmall/Cancel");
        BindUi(ref _cancelPressableButtonHoloLens2, "DialogSmall/Cancel");
    }

    protected override void InitListener()
    {

    }
}
