/*
 * Completion dialog for the hazard check. One frame after Init it wires the return button and then
 * acts by mode. Practice plays a voice line and leaves the button usable. Assessment hides both
 * button images and the button, then starts the score submission. None does nothing, and any other
 * value throws. Releasing the return button loads the SelectModel scene.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RuntimeDataFrameComponent = VallezaFramework.RuntimeDataFrameComponent;
using ListenerFrameComponent = VallezaFramework.ListenerFrameComponent;

[RequireComponent (typeof(BaseWindowGenerateScripts))]
public class SafetyHazardCheckFinished : BaseWindow {
	#region UI

	private TextMeshProUGUI _content;
	private Image _returnUnSelect;
	private Image _returnSelect;
	private Interactable _returnInteractable;
	private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

	#endregion

	public override async void Init() {
		await UniTask.NextFrame();
		MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2,
			OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnReleased);
		switch (RuntimeDataFrameComponent.Instance.operationModel) {
			case RuntimeDataFrameComponent.OperationModel.PracticeMode:
				AudioFrameComponent.Instance.PlayEffectAudio("语音播放17");
				break;
			case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
				// In assessment mode the player cannot leave from this dialog. Leaving goes
				// through the score window, which the submission shows after a successful upload.
				DisPlayObj(false,_returnUnSelect.gameObject,_returnSelect.gameObject,_returnInteractable.gameObject);
				// OnSubmit returns a UniTask that is not awaited, so Init finishes while the
				// upload runs.
				ListenerFrameComponent.Instance.module5SubmitSceneComponent.OnSubmit();
				break;
			case RuntimeDataFrameComponent.OperationModel.None:
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	#region UI操作逻辑

	/// <summary>
	/// Hover shows the selected image; exit restores the unselected one.
	/// </summary>
	private void OnReturnEnter() {
		DisPlayObj(true, _returnSelect);
		DisPlayObj(false, _returnUnSelect);
	}

	private void OnReturnExit() {
		DisPlayObj(false, _returnSelect);
		DisPlayObj(true, _returnUnSelect);
	}

	private void OnReturnPressed() {
		ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
	}

	private async void OnReturnReleased() {
		// Acts only if the release happens while the button is focused or touched. After 245 ms it
		// hides Env, shows the loading window and replaces all scenes with SelectModel.
		if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching) return;
		ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
		await UniTask.Delay(245);
		HideThisView();
		DisplayEntity(false, "Env");
		ShowView(typeof(SceneAssetBundleLoad));
		SceneLoad("SelectModel", LoadSceneMode.Single);
	}

	#endregion

	protected override void InitView() {
		BindUi(ref _content, "DialogSmall/Content");
		BindUi(ref _returnUnSelect, "DialogSmall/ReturnUnSelect");
		BindUi(ref _returnSelect, "DialogSmall/ReturnSelect");
		BindUi(ref _returnInteractable, "DialogSmall/Return");
		BindUi(ref _returnPressableButtonHoloLens2, "DialogSmall/Return");
	}

	protected override void InitListener() { }
}
