/*
 * Upload-completed window with one bound text label and no startup logic or listeners; the submit
 * component shows it and hides it after one second.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(BaseWindowGenerateScripts))]
public class Module5SubmitScoreCompleted : BaseWindow {
	#region UI

	private TextMeshProUGUI _content;

	#endregion

	public override void Init() { }

	protected override void InitView() {
		BindUi(ref _content, "Content");
    }

	protected override void InitListener() { }
}
