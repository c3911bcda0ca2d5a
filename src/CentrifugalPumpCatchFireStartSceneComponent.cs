/*
 * Runs the scripted pump fire scenario as a chain of 3D interactions: the fire extinguisher, then
 * the 2-2 valve, then the 5-1 motor, after which the repair view opens. StartComponent shows and
 * reparents the hand menu, and the first QR scan calls Init, which shows the fire and arms the
 * extinguisher. Each handler removes its own listener, plays its effect and adds the listener for
 * the next object, so the steps can only run in that order. In practice mode each next object is
 * outlined and given a bounding box. In assessment mode nothing is highlighted; instead the submit
 * component's score is set to 1, 3 and then 5.
 */
using VallezaFramework;
using System;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;
using Cysharp.Threading.Tasks;
using Microsoft.MixedReality.Toolkit.Utilities;

// 离心泵着火反事故演练场景-场景开始组件
public class CentrifugalPumpCatchFireStartSceneComponent : SceneComponent,IQRCode
{
    // 事故现场火势持续时长
    [SerializeField]private float fireDuration = 3;
    // 关闭2-2号阀门的操作时长
    [SerializeField]private float valveCloseDuration = 1;
    /// <summary>
    /// Cached from the dop_fm_kg2_2 entity when the extinguisher step ends, before the valve
    /// listener is added, and turned by Dop_fm_kg2_2Close.
    /// </summary>
    [SerializeField]private Transform valveTransform;

    /// <summary>
    /// 激活工具集道具栏
    /// </summary>
    public override void StartComponent()
    {
        ShowView(typeof(CentrifugalPumpCatchFireHandMenu));
        ListenerFrameComponent.Instance.centrifugalPumpCatchFireHandMenu.MoveToHandMenuCanvas();
    }
    /// <summary>
    /// 初始化当前场景
    /// </summary>
    [AddListenerEvent]
    private async void Init()
    {
        // Waits one frame, then enables the player position component and shows the tx2 fire.
        await UniTask.NextFrame();
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetOpen(true);
        DisplayEntity(true,"tx2");
        // Only non-assessment runs highlight the extinguisher and play guidance audio. Assessment
        // plays a different clip and opens the countdown view.
        if (RuntimeDataFrameComponent.Instance.operationModel != RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            GetEntity<MeshOutline>("FireExtinguisher").enabled = true;
            GetEntity<BoundingBox>("FireExtinguisher").enabled = true;
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放4");
        }
        else
        {
            AudioFrameComponent.Instance.PlayEffectAudio("考语音播放18");
            ShowView(typeof(CentrifugalPumpCatchFireCountdown));
        }

        // The extinguisher listener is added in every mode.
        MRTKButtonListener.Add3DListener(GetEntity<Interactable>("FireExtinguisher"),OnFireExtinguisher);
    }

    public override void EndComponent()
    {
    }
    /// <summary>
    /// 灭火器物件按下回调
    /// </summary>
    private async void OnFireExtinguisher()
    {
        // In assessment mode the tap is ignored once an upload has started or finished. Its
        // listener is left in place, so the scene stops advancing after submission.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            if (ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() || ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
            {
                return;
            }
        }
        // 将监听事件移除
        MRTKButtonListener.Remove3DListener(GetEntity<Interactable>("FireExtinguisher"));
        // 禁用描边脚本
        GetEntity<MeshOutline>("FireExtinguisher").enabled = false;
        // 隐藏灭火器物件
        DisplayEntity(false,"FireExtinguisher");
        // 展示灭火演示物体
        DisplayEntity(true,"worker_miehuo");
        // The worker animation stays for fireDuration seconds, 3 unless set otherwise in the
        // inspector. After that the motor fire tx2 is swapped for the valve fire tx8.
        await UniTask.Delay(TimeSpan.FromSeconds(fireDuration));
        // 事故电机着火物体隐藏
        DisplayEntity(false,"tx2");
        // 灭火演示物体隐藏
        DisplayEntity(false,"worker_miehuo");
        // 展示阀门着火特效
        DisplayEntity(true,"tx8");

        if (RuntimeDataFrameComponent.Instance.operationModel != RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // 激活2-2号阀门模型描边
            GetEntity<MeshOutline>("dop_fm_kg2_2").enabled = true;
            // 激活2-2号阀门BoundingBox
            GetEntity<BoundingBox>("dop_fm_kg2_2").enabled = true;
        }
        else
        {
            // Assessment records 1 point for putting out the motor fire. SetScore overwrites
            // rather than adds, so later steps set 3 and then 5.
            ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.SetScore(1);
        }
        // 激活2-2号阀门按钮回调
        valveTransform = GetEntity<Transform>("dop_fm_kg2_2");
        MRTKButtonListener.Add3DListener(GetEntity<Interactable>("dop_fm_kg2_2"),OnDop_fm_kg2_2);
    }
    /// <summary>
    /// 2-2号阀门关闭动画
    /// </summary>
    private void OnDop_fm_kg2_2()
    {
        // After this submission check, the handler removes the valve listener and outline and
        // starts the named task 关闭阀门 with 1f/90 and 90. Dop_fm_kg2_2Close, passed last, turns the
        // valve, and CentrifugalPumpOperation continues the chain.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            if (ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() || ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
            {
                return;
            }
        }
        // 将监听事件移除
        MRTKButtonListener.Remove3DListener(GetEntity<Interactable>("dop_fm_kg2_2"));
        // 将阀门描边关闭
        GetEntity<MeshOutline>("dop_fm_kg2_2").enabled = false;
        // 阀门关闭动画
        AddTask("关闭阀门", 1f / 90, 90, () =>
        {
            
        }, CentrifugalPumpOperation, Dop_fm_kg2_2Close);
    }
    /// <summary>
    /// 2-2号阀门关闭旋转动画
    /// </summary>
    private void Dop_fm_kg2_2Close()
    {
        // Each call turns the valve one degree about its own Y axis in the negative direction, so
        // 90 calls make a quarter turn.
        valveTransform.Rotate(new Vector3(0,-1,0));
    }

    private void CentrifugalPumpOperation()
    {
        // Repeats the submission guard, because this step runs from the valve task after the tap
        // and so later than the tap's own check.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            if (ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() || ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
            {
                return;
            }
        }
        // 关闭BoundingBox
        GetEntity<BoundingBox>("dop_fm_kg2_2").enabled = false;
        // 弹出操作指南
        ShowView(typeof(CentrifugalPumpCatchFireElectricalMachineryState));
        // 打开电机5-1按钮
        if (RuntimeDataFrameComponent.Instance.operationModel != RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // 激活电机5-1模型描边
            GetEntity<MeshOutline>("dop_dj5_1").enabled = true;
            // 激活电机5-1BoundingBox
            GetEntity<BoundingBox>("dop_dj5_1").enabled = true;
        }
        else
        {
            // In assessment mode the score becomes 3 once the valve is closed.
            ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.SetScore(3);
        }
        // 阀门着火特效消失
        DisplayEntity(false,"tx8");
        // 开启电机可交互
        MRTKButtonListener.Add3DListener(GetEntity<Interactable>("dop_dj5_1"),OnDop_dj5_1);
    }
    /// <summary>
    /// 电机按钮按下回调
    /// </summary>
    private async void OnDop_dj5_1()
    {
        // Returns before the listener is removed, so after submission a tap on the motor changes
        // nothing.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            if (ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() || ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
            {
                return;
            }
        }
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            // Reaching the motor gives the full 5 in assessment mode.
            ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.SetScore(5);
        }
        // 将监听事件移除
        MRTKButtonListener.Remove3DListener(GetEntity<Interactable>("dop_dj5_1"));
        // 关闭电机5-1描边
        GetEntity<MeshOutline>("dop_dj5_1").enabled = false;
        // 隐藏操作指南
        ListenerFrameComponent.Instance.centrifugalPumpCatchFireElectricalMachineryState.Close();
        // 播放电机指示灯变绿语音
        AudioFrameComponent.Instance.PlayEffectAudio("语音播放5");
        // 收到电机绿灯提示
        await UniTask.Delay(TimeSpan.FromSeconds(AudioFrameComponent.Instance.GetEffectAudioLength("语音播放5")));
        // 关闭操作指南
        HideView(typeof(CentrifugalPumpCatchFireElectricalMachineryState));
        // 启动检修流程
        ShowView(typeof(CentrifugalPumpCatchFireUnderRepair));
    }
    

    public void FirstScan(string scanContent)
    {
        // Starts the scene from the first QR scan.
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
