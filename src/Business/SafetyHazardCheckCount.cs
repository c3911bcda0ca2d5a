/*
 * Shows hazard check progress as "found/total", reading both numbers from the safety hazard check
 * scene component. One frame after Init it plays a mode-specific voice line, or none in None mode,
 * and fills the label. The scene component calls UpdateCount again after each hazard is found.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(BaseWindowGenerateScripts))]
public class SafetyHazardCheckCount : BaseWindow {
	#region UI

	private TextMeshProUGUI _content;

	#endregion

	public override async void Init() {
		await UniTask.NextFrame();
		if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode) {
			AudioFrameComponent.Instance.PlayEffectAudio("语音播放16");
		}
		else if (RuntimeDataFrameComponent.Instance.operationModel ==
		         RuntimeDataFrameComponent.OperationModel.AssessmentMode) {
			AudioFrameComponent.Instance.PlayEffectAudio("考语音播放30");
		}

		UpdateCount();
	}

	[AddListenerEvent]
	private void UpdateCount() {
		// After 2 of 5 hazards, for example, the label ends in "2/5".
		_content.text = "隐患排查数量:" + ListenerFrameComponent.Instance.safetyHazardCheckSceneComponent.GetCurrentOperationIndex() + "/" +
		              ListenerFrameComponent.Instance.safetyHazardCheckSceneComponent.GetRandomCount();
	}

	protected override void InitView() {
		BindUi(ref _content, "Follow/Content");
	}

	protected override void InitListener() { }
}
