/*
 * Holds module 5's assessment score and uploads it to the cloud platform as an experiment step,
 * with flags for an upload in progress and one completed. OnSubmit hides the views and shows the
 * uploading window. A "success" reply shows the completion window for one second, then the score
 * window; any other reply retries after one second.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;

public class Module5SubmitSceneComponent : SceneComponent {
	public int accidentIndex;
	public string accidentName;
	public int maxScore;
	public float score;
	public bool isSubmiting;
	public bool istSubmitOver;
	public override void StartComponent() { }

	public override void EndComponent() { }

	[AddListenerEvent]
	private void SetScore(float score) {
		this.score = score;
	}
	[AddListenerEvent]
	private float GetScore() {
		return score;
	}
	[AddListenerEvent]
	public int GetMaxScore() {
		return maxScore;
	}
	[AddListenerEvent]
	private bool GetIsSubmiting() {
		return isSubmiting;
	}
	[AddListenerEvent]
	private bool GetIsSubmitOver() {
		return istSubmitOver;
	}


	[AddListenerEvent]
	private async UniTask OnSubmit() {
		HideAllView();
		HideView(typeof(EnvMove));
		ShowView(typeof(Module5SubmitScore));
		// isSubmiting stays true across retries and is cleared only on success, together with
		// setting istSubmitOver.
		isSubmiting = true;

		var result = await CloudPlatform.ExpStep(RuntimeDataFrameComponent.Instance.recordId,
			accidentIndex.ToString(),
			maxScore.ToString(), accidentName, score.ToString());
		//上传成功的回调，失败了重新上传
		if (result == "success") {
			HideView(typeof(Module5SubmitScore));
			ShowView(typeof(Module5SubmitScoreCompleted));
			await UniTask.Delay(1000);
			HideView(typeof(Module5SubmitScoreCompleted));
			ShowView(typeof(Module5Score));
			UnityEngine.Debug.Log("上传成功");
			istSubmitOver = true;
			isSubmiting = false;
			
		}
		else {
			UnityEngine.Debug.Log("上传失败");
			await UniTask.Delay(1000);
			// The retry is not awaited, so this call goes on to log its own result while the next
			// attempt runs. Attempts repeat until one returns "success".
			OnSubmit();
		}
		UnityEngine.Debug.Log(result);
	}
}
