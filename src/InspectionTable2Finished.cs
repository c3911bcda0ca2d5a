/*
 * Shows the closing dialog of the inspection practice run, which has a single Return button. Hover
 * swaps the highlighted and plain images, and a press plays the press sound. A release that still
 * has focus or touch plays the release sound and waits 245 ms. It then leaves the module: it hides
 * this window and the Env entity, shows the asset-loading window and loads the SelectModel scene.
 */
#region 引用
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Cysharp.Threading.Tasks;
#endregion


[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable2Finished : BaseWindow
{


	#region 方法
	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init()
	{
		MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnReleased);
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

	private async void OnReturnReleased()
    {
        // A release with neither focus nor touch means the pointer left the button, so nothing
        // happens.
        if(!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        HideThisView();
        DisplayEntity(false, "Env");

        ShowView(typeof(SceneAssetBundleLoad));
        // LoadSceneMode.Single unloads the currently loaded scenes while loading SelectModel.
        SceneLoad("SelectModel", LoadSceneMode.Single);
	}
	/// <summary>
	/// 初始化UI控件
	/// </summary>
	protected override void InitView()
	{
		BindUi(ref _returnUnSelect, "DialogSmall/ReturnUnSelect");
		BindUi(ref _returnSelect, "DialogSmall/ReturnSelect");
		BindUi(ref _returnInteractable, "DialogSmall/Return");
		BindUi(ref _returnPressableButtonHoloLens2, "DialogSmall/Return");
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
    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    #endregion
}
