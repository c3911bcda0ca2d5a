/*
 * Shows the confirmation dialog that follows the checklist's Submit. Sure hides the dialog, turns
 * the player-position component off, then branches on the operation mode. In assessment mode every
 * view is hidden and the module 3 submit component takes over; in practice mode the finished
 * dialog opens with a voice clip. Cancel closes the dialog and shows the checklist again. Both
 * buttons use the same hover image swap, press sound, focus-or-touch check on release and 245 ms
 * wait before acting.
 */
#region 引用
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
#endregion


[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable2SubmitSure : BaseWindow
{


	#region 方法
	/// <summary>
	/// 初始化
	/// </summary>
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
        // A release with neither focus nor touch is ignored, so letting go off the button does not
        // confirm.
        if (!_sureInteractable.HasFocus && !_surePressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        HideThisView();
        // Done before either branch, so it applies in every mode; Module3AlreadyKnown turns it on
        // when the checklist opens.
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(false);

        // Any other mode only hides this dialog and shows nothing else.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // All views are hidden before the submit component runs, in this mode only.
            HideAllView();
            ListenerFrameComponent.Instance.module3SubmitSceneComponent.OnSubmit();
        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode)
        {
            ShowView(typeof(InspectionTable2Finished));
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放13");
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
        if (!_cancelInteractable.HasFocus && !_cancelPressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        HideThisView();

        // Reopens the checklist window that its Submit button hid.
        ShowView(typeof(InspectionTable2));
    }
    /// <summary>
    /// 初始化UI控件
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

	/// <summary>
	/// 初始化监听
	/// </summary>
	protected override void InitListener()
	{

	}

	#region 监听事件

	#endregion

	#endregion


	#region 生成的代码
    private Image _sureUnSelect;
    private Image _sureSelect;
    private Image _cancelUnSelect;
    private Image _cancelSelect;
    private Interactable _sureInteractable;
    private PressableButtonHoloLens2 _surePressableButtonHoloLens2;
    private Interactable _cancelInteractable;
    private PressableButtonHoloLens2 _cancelPressableButtonHoloLens2;
    #endregion
}
