/*
 * Shows the introductory dialog of module 3 and starts the inspection once it is acknowledged.
 * Init waits a frame, plays a voice clip chosen by the operation mode, then registers the button.
 * On release the dialog records the acknowledgement, turns player-position tracking on, hides
 * itself, shows the inspection tab in the hand menu and opens the checklist. In assessment mode
 * the countdown window opens as well.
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
public class Module3AlreadyKnown : BaseWindow
{
    /// <summary>
    /// Set when the button is released and never cleared here; GetIsAlreadyKnown exposes it.
    /// </summary>
    bool isAlreadyKnown;
    /// <summary>
    /// 初始化
    /// </summary>
    public override async void Init()
	{
		// The mode is read one frame after Init starts. The button listener is registered only
		// after this wait, so presses before then are not handled.
		await UniTask.NextFrame();
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode)
        {
            // No clip plays for a mode other than practice or assessment.
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放12");
        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            AudioFrameComponent.Instance.PlayEffectAudio("考语音播放26");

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
        // Ignores a release when the pointer has neither focus nor touch.
        if (!_alreadyKnownInteractable.HasFocus && !_alreadyKnownPressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        isAlreadyKnown = true;
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(true);
        HideThisView();
        ListenerFrameComponent.Instance.module3HandMenu.ShowInspectionTab();
        ShowView(typeof(InspectionTable2));

        // Only assessment mode is timed; Module3Countdown submits when its task ends.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
            ShowView(typeof(Module3Countdown));
    }

    /// <summary>
    /// 初始化UI控件
    /// </summary>
    protected override void InitView()
	{
		BindUi(ref _alreadyKnownUnSelect, "DialogSmall/AlreadyKnownUnSelect");
		BindUi(ref _alreadyKnownSelect, "DialogSmall/AlreadyKnownSelect");
		BindUi(ref _alreadyKnownInteractable, "DialogSmall/AlreadyKnown");
		BindUi(ref _alreadyKnownPressableButtonHoloLens2, "DialogSmall/AlreadyKnown");
	}

	/// <summary>
	/// 初始化监听
	/// </summary>
	protected override void InitListener()
	{

	}

	#region 监听事件
	/// <summary>
	/// Lets other code ask through the listener event mechanism whether the dialog was
	/// acknowledged.
	/// </summary>
	[AddListenerEvent]
    bool GetIsAlreadyKnown()
    {
        return isAlreadyKnown;
	}
	#endregion




    #region 生成的代码
    private Image _alreadyKnownUnSelect;
    private Image _alreadyKnownSelect;
    private Interactable _alreadyKnownInteractable;
    private PressableButtonHoloLens2 _alreadyKnownPressableButtonHoloLens2;
    #endregion
}
