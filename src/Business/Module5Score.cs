/*
 * Final score window for module 5. One frame after Init it plays the closing voice line and shows
 * "score/max", read from the submit scene component. It also wires the return button's hover,
 * press and release handlers. Releasing the button returns to the SelectModel scene.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent (typeof(BaseWindowGenerateScripts))]
public class Module5Score : BaseWindow {
	#region UI

	private Microsoft.MixedReality.Toolkit.Utilities.Solvers.Follow _followFollow;
	private TextMeshProUGUI _score;
	private Image _returnMainUnSelect;
	private Image _returnMainSelect;
	private GameObject _returnMain;
	private Interactable _returnMainInteractable;
	private PressableButtonHoloLens2 _returnMainPressableButtonHoloLens2;

	#endregion

	public override async void Init() {
		await UniTask.NextFrame();
		AudioFrameComponent.Instance.PlayEffectAudio("考核模式下模块五的结束语音");
		// GetScore returns a float, so a score of 15 with a maximum of 35 shows as "15/35".
		_score.text = ListenerFrameComponent.Instance.module5SubmitSceneComponent.GetScore().ToString()+
		              "/"+ListenerFrameComponent.Instance.module5SubmitSceneComponent.GetMaxScore().ToString();
		
		MRTKButtonListener.AddListener(_returnMainInteractable, _returnMainPressableButtonHoloLens2,
			OnReturnMainEnter, OnReturnMainExit, OnReturnMainPressed, OnReturnMainRelease);
	}

	#region UI操作逻辑

	/// <summary>
	/// Hover shows the selected image and hides the unselected one; exit reverses the swap.
	/// </summary>
	private void OnReturnMainEnter() {
		DisPlayObj(true, _returnMainSelect);
		DisPlayObj(false, _returnMainUnSelect);
	}

	private void OnReturnMainExit() {
		DisPlayObj(false, _returnMainSelect);
		DisPlayObj(true, _returnMainUnSelect);
	}

	private void OnReturnMainPressed() {
		ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
	}

	private async void OnReturnMainRelease() {
		// A release counts only when the button still has focus or a finger touching it, so
		// letting go elsewhere does nothing.
		if (!_returnMainInteractable.HasFocus && !_returnMainPressableButtonHoloLens2.IsTouching) return;
		ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
		// Waits 245 ms after the unpress sound before tearing the view down.
		await UniTask.Delay(245);

		// Hides this window and the Env entity and shows the loading progress window. It then
		// loads SelectModel in Single mode, replacing all loaded scenes.
		HideThisView();
		DisplayEntity(false, "Env");
		ShowView(typeof(SceneAssetBundleLoad));
		SceneLoad("SelectModel", LoadSceneMode.Single);
	}

	#endregion

	protected override void InitView() {
		BindUi(ref _followFollow, "Follow");
		BindUi(ref _score, "Follow/Score");
		BindUi(ref _returnMainUnSelect, "Follow/ReturnMainUnSelect");
		BindUi(ref _returnMainSelect, "Follow/ReturnMainSelect");
		BindUi(ref _returnMain, "Follow/ReturnMain");
		BindUi(ref _returnMainInteractable, "Follow/ReturnMain");
		BindUi(ref _returnMainPressableButtonHoloLens2, "Follow/ReturnMain");
	}

	protected override void InitListener() { }
}
