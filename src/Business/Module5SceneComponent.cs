/*
 * Builds no views on start and waits for the first QR scan. The scan then shows the countdown
 * view, only in assessment mode, and always shows the hazard check counter.
 */
using VallezaFramework;
using QRCodeSample;
using UnityEngine;

public class Module5SceneComponent : SceneComponent, IQRCode {
	
	public override void StartComponent() {

	}

	private void Init() {
		if (RuntimeDataFrameComponent.Instance.operationModel ==
		    RuntimeDataFrameComponent.OperationModel.AssessmentMode) {
			ShowView(typeof(Module5Countdown));
		}
		ShowView(typeof(SafetyHazardCheckCount));
	}

	public override void EndComponent() {
		
	}

	public void FirstScan(string scanContent) {
		Init();
	}

	public void UpdateScan(string scanContent) { }

	public void IsRecogniszeSucceed(bool isRecogniszeSucceed) { }

	public void QRContent(string QRContent) { }
}
