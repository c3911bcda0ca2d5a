/*
 * Drives the valve-closing step of the flange leak exercise, starting when a QR code is first
 * scanned. FirstScan runs Init, which waits a frame and switches on the player position component.
 * It then sets up mode-specific audio, highlighting and countdown, and registers a 3D click on the
 * valve entity dop_fm_kg1_2. A click removes that listener and runs a task that turns the valve
 * step by step. The task's end callback hides the leak effect, sets the score in assessment mode,
 * waits for a clip and then swaps the machinery state view for the repair view.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;
using UnityEngine.Events;

public class FlangeLeakSceneComponent : SceneComponent, IQRCode
{
    /// <summary>
    /// Overwritten in Init with the valve entity's transform, so a value set in the inspector is
    /// used only before the first scan.
    /// </summary>
    [SerializeField] private Transform valveTransform;
    
    [SerializeField] private float valveCloseDuration = 1;
    
    public override void StartComponent()
    {
        ShowView(typeof(FlangeLeakHandMenu));
        ListenerFrameComponent.Instance.flangeLeakHandMenu.MoveToHandMenuCanvas();
    }
    
    private async void Init()
    {
        await UniTask.NextFrame();
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(true);
        
        // Assessment mode leaves the valve without an outline, while practice mode outlines it and
        // enables its bounding box.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            AudioFrameComponent.Instance.PlayEffectAudio("考语音播放21");
            ShowView(typeof(FlangeLeakCountdown));
            GetEntity<MeshOutline>("dop_fm_kg1_2").enabled = false;
        }
        else if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.PracticeMode)
        {
            Debug.Log("语音播放7");
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放7");
            GetEntity<MeshOutline>("dop_fm_kg1_2").enabled = true;
            GetEntity<BoundingBox>("dop_fm_kg1_2").enabled = true;
        }
        
        valveTransform = GetEntity<Transform>("dop_fm_kg1_2");
        MRTKButtonListener.Add3DListener(GetEntity<Interactable>("dop_fm_kg1_2"), OnDop_fm_kg1_2);
    }
    
    private void OnDop_fm_kg1_2()
    {
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // In assessment mode, clicks after an upload has started or finished are ignored
            // before any state changes.
            if (ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmiting() || 
                ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmitOver())
            {
                return;
            }
        }
        
        // Removing the listener and the highlight makes the valve a one-shot control: a second
        // click cannot start a second close task.
        GetEntity<BoundingBox>("dop_fm_kg1_2").enabled = false;
        MRTKButtonListener.Remove3DListener(GetEntity<Interactable>("dop_fm_kg1_2"));
        GetEntity<MeshOutline>("dop_fm_kg1_2").enabled = false;
        
        // The interval passed is valveCloseDuration / 90 and the count is 90, and each tick turns
        // the valve by -1 degree. With the default duration of 1 that is about 0.011 s per step,
        // or -90 degrees in all if every tick runs.
        AddTask("关闭阀门", valveCloseDuration / 90f, 90, () =>
        {
        }, Dop_fm_kg1_2CloseEnd, () =>
        {
            Dop_fm_kg1_2Close();
        });
    }
    
    private async void Dop_fm_kg1_2CloseEnd()
    {
        DisplayEntity(false,"jxfaq_effect");
       if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // SetScore replaces rather than adds, so the assessment score becomes 5, which the
            // score view shows as 5/5.
            ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.SetScore(5);
        }
       
       AudioFrameComponent.Instance.PlayEffectAudio("语音播放8");
       await UniTask.Delay(TimeSpan.FromSeconds(AudioFrameComponent.Instance.GetEffectAudioLength("语音播放8")));
       
       // The submit state is checked again because it can change while the clip plays; once an
       // upload is under way the repair view is not shown.
       if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            if (ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmiting() || 
                ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmitOver())
            {
                return;
            }
        }
       
        HideView(typeof(FlangeLeakElectricalMachineryState));
        // The repair view opens the processing completed panel when its own task ends.
        ShowView(typeof(FlangeLeakUnderRepair));
    }
    
    private void Dop_fm_kg1_2Close()
    {
        // Transform.Rotate with a Vector3 turns by Euler degrees in local space, so each tick adds
        // -1 degree about the valve's own z axis.
        valveTransform.Rotate(new Vector3(0, 0, -1));
    }
    
    public override void EndComponent()
    {
    }
    
    public void FirstScan(string scanContent)
    {
        // Only the first scan sets the scene up; later scans, recognition results and QR contents
        // are ignored.
        Init();
    }

    public void UpdateScan(string scanContent)
    {
    }

    public void IsRecogniszeSucceed(bool isRecogniszeSucceed)
    {
    }

    public void QRContent(string QRContent)
    {
    }
}
