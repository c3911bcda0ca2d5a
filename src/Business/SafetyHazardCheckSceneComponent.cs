/*
 * Runs the hazard-finding exercise. On start it hides every candidate entity and picks RandomCount
 * distinct ones at random to show. It registers a click handler on each shown entity whose name
 * matches one of seven known names. A click removes that handler, raises the found count and
 * refreshes the counter view. After one second it records the score in assessment mode and hides
 * the entity. When the count reaches RandomCount, the player position component is switched off
 * and the finished dialog appears.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Input;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using UnityEngine;
using UnityEngine.Events;
using ListenerFrameComponent = VallezaFramework.ListenerFrameComponent;
using RuntimeDataFrameComponent = VallezaFramework.RuntimeDataFrameComponent;

public class SafetyHazardCheckSceneComponent : SceneComponent {
	public List<string> SafetyHazardCheckEntityName;

	public int RandomCount;
	public List<string> RandomSafetyHazardCheckEntityName;
	
	public int currentOperationIndex;

	/// <summary>
	/// Draws random indexes (Random.Range excludes the upper bound) and keeps only strings not yet
	/// taken. A duplicate draw is retried through i--, so the result holds count distinct values.
	/// This ends only if the list holds at least count distinct strings, and repeated strings in
	/// the input count once.
	/// </summary>
	public List<string> GetRandomList(List<string> list, int count) {
		List<string> returnList = new List<string>();
		for (int i = 0; i < count; i++) {
			int index = Random.Range(0, list.Count);
			if (!returnList.Contains(list[index])) {
				returnList.Add(list[index]);
			}
			else {
				i--;
			}
		}
		return returnList;
	}
	
	public override void StartComponent() {
		
		foreach (var e in SafetyHazardCheckEntityName) {
			DisplayEntity(false, e);
		}
		
		// Shown entities are exactly the random picks; all other candidates stay hidden from the
		// loop above.
		RandomSafetyHazardCheckEntityName = GetRandomList(SafetyHazardCheckEntityName, RandomCount);
		//设置场景随机物体的显示
		foreach (var e in RandomSafetyHazardCheckEntityName) {
			DisplayEntity(true, e);
		}

		switch (RuntimeDataFrameComponent.Instance.operationModel) {
			case RuntimeDataFrameComponent.OperationModel.PracticeMode:
				// Practice mode enables BoundingBox and MeshOutline on every candidate, not only
				// the chosen ones; assessment and None leave them unchanged.
				foreach (var e in SafetyHazardCheckEntityName) {
					GetEntity<BoundingBox>(e).enabled = true;
					GetEntity<MeshOutline>(e).enabled = true;
				}
				break;
			case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
				break;
			case RuntimeDataFrameComponent.OperationModel.None:
				break;
			default:
				throw new System.ArgumentOutOfRangeException();
		}
		//为不同的3d物体添加事件listener
		foreach (var e in RandomSafetyHazardCheckEntityName) {
			// Only these seven names get a handler; any other chosen name stays visible without
			// one.
			if (e == "pPlane2") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), OnpPlane2Event);
			}
			else if (e == "aq_zx2") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), Onaq_zx2Event);
			}
			else if (e == "aq_fyt") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), Onaq_fytEvent);
			}
			else if (e == "zks_anq_shui") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), Onzks_anq_shuiEvent);
			}
			else if (e == "sph") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), OnsphEvent);
			}
			else if (e == "aq_dnq") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), Onaq_dnqEvent);
			}
			else if (e == "zks_nei_mhj_mhq3") {
				MRTKButtonListener.Add3DListener(GetEntity<Interactable>(e), Onzks_nei_mhj_mhq3Event);
			}
		}
	}

	private void OnpPlane2Event() {
		SafetyHazardCheck("pPlane2");
	}
	private void Onaq_zx2Event() {
		SafetyHazardCheck("aq_zx2");
	}
	private void Onaq_fytEvent() {
		SafetyHazardCheck("aq_fyt");
	}
	private void Onzks_anq_shuiEvent() {
		SafetyHazardCheck("zks_anq_shui");
	}
	private void OnsphEvent() {
		SafetyHazardCheck("sph");
	}
	private void Onaq_dnqEvent() {
		SafetyHazardCheck("aq_dnq");
	}
	private void Onzks_nei_mhj_mhq3Event() {
		SafetyHazardCheck("zks_nei_mhj_mhq3");
	}
	
	private async void SafetyHazardCheck(string entityName) {
		//加上下面这个代码，可以避免重复点击，增加点击数量，解决bug
		MRTKButtonListener.Remove3DListener(GetEntity<Interactable>(entityName));
		// The count and the counter view update at once; the score and hiding of the entity wait
		// for the one-second delay.
		currentOperationIndex++;
		ListenerFrameComponent.Instance.safetyHazardCheckCount.UpdateCount();
		await UniTask.Delay(1000);

		if (RuntimeDataFrameComponent.Instance.operationModel ==
		    RuntimeDataFrameComponent.OperationModel.AssessmentMode) {
			// Each found hazard is worth 5 points, so after the third find SetScore receives 15.
			ListenerFrameComponent.Instance.module5SubmitSceneComponent.SetScore(currentOperationIndex * 5);
		}
		DisplayEntity(false, entityName);
		
		// Equality ends the exercise, for example on the fifth find when RandomCount is 5.
		if (currentOperationIndex == RandomCount) {
			ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(false);
			ShowView(typeof(SafetyHazardCheckFinished));
		}
	}
	[AddListenerEvent]
	private int GetCurrentOperationIndex() {
		return currentOperationIndex;
	}
	[AddListenerEvent]
	private int GetRandomCount() {
		return RandomCount;
	}

	public override void EndComponent() {
		
	}
}
