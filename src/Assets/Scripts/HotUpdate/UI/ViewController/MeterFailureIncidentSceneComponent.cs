/*
 * Sets up the meter-failure scene when a QR code is first scanned. Init, called from FirstScan,
 * waits one frame, enables the player-position component, starts the background clip and plays a
 * voice clip chosen by mode. A second switch on the same mode then outlines xsq in practice mode
 * or shows the countdown view in assessment mode. In every handled mode it then shows the report
 * view. EndComponent stops the background clip.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities;


/// <summary>
/// 仪表失灵事故场景
/// </summary>
public class MeterFailureIncidentSceneComponent : SceneComponent,IQRCode
{
    /// <summary>
    /// Empty because setup waits for the first scan instead of running on start.
    /// </summary>
    public override void StartComponent()
    {
    }

    private async void Init()
    {
        await UniTask.NextFrame();
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(true);
        AudioFrameComponent.Instance.PlayBackgroundAudio("警报");
        // Mode None plays no voice clip and only shows the report view; any value not listed
        // throws.
        switch (RuntimeDataFrameComponent.Instance.operationModel)
        {
            case RuntimeDataFrameComponent.OperationModel.PracticeMode:
                AudioFrameComponent.Instance.PlayEffectAudio("语音播放1");
                goto case RuntimeDataFrameComponent.OperationModel.None;
            case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
                AudioFrameComponent.Instance.PlayEffectAudio("考核模式下仪表失灵语音播放1");
                goto case RuntimeDataFrameComponent.OperationModel.None;
            default:
                throw new ArgumentOutOfRangeException();
            case RuntimeDataFrameComponent.OperationModel.None:
                switch (RuntimeDataFrameComponent.Instance.operationModel)
                {
                    case RuntimeDataFrameComponent.OperationModel.PracticeMode:
                        GetEntity<MeshOutline>("xsq").enabled = true;
                        goto case RuntimeDataFrameComponent.OperationModel.None;
                    case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
                        ShowView(typeof(MeterFailureIncidentCountdown));
                        goto case RuntimeDataFrameComponent.OperationModel.None;
                    default:
                        throw new ArgumentOutOfRangeException();
                    case RuntimeDataFrameComponent.OperationModel.None:
                        ShowView(typeof(MeterFailureIncidentReport));
                        break;
                }
                break;
        }
        
    }

    public override void EndComponent()
    {
        AudioFrameComponent.Instance.StopBackgroundAudio();
    }

    public void FirstScan(string scanContent)
    {
        // Each call reruns Init, so every call replays the clips and shows the views again.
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
