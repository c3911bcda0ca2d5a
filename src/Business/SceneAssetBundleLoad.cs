/*
 * Loading window that receives asset bundle progress in the range 0 to 1. It shows the progress as
 * a whole percentage and on a slider.
 */
using VallezaFramework;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(BaseWindowGenerateScripts))]
public class SceneAssetBundleLoad : BaseWindow,IHotFixAssetBundleLoadProgress {
	#region UI

	private Text _progressContent;
	private Slider _sceneLoadSliderProgress;

	#endregion

	public override void Init() { }

	protected override void InitView() {
		BindUi(ref _progressContent, "SceneLoad/ProgressContent");
		BindUi(ref _sceneLoadSliderProgress, "SceneLoad/SceneLoadSliderProgress");
	}

	protected override void InitListener() { }
	public void AssetBundleLoadProgress(float progress) {
		// The int cast truncates, so a progress of 0.456 shows as "45%" while the slider gets
		// 0.456.
		_progressContent.text = ((int)(progress * 100)).ToString() + "%";
		_sceneLoadSliderProgress.value = progress;
	}
}
