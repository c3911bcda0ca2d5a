/*
 * Button view that starts the repair step of the meter-failure drill. Init wires the Report
 * button. A release that is still on the button waits 245 ms and hides the view. It then turns off
 * the outline on xsq that the scene component turned on in practice mode, and stops the background
 * clip. Finally it plays a voice clip and, after the clip's full length, shows
 * MeterFailureIncidentUnderRepair.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
[ViewGenerateScripts("Assets/Scripts/HotUpdate/UI/GenerateCode", "VallezaFramework", "UI")]
public class MeterFailureIncidentReport : BaseWindow
{
    #region 脚本工具生成的代码

    private Image _reportUnSelect;
    private Image _reportSelect;
    private Interactable _reportInteractable;
    private PressableButtonHoloLens2 _reportPressableButtonHoloLens2;

    protected override void InitView()
    {
        BindUi(ref _reportUnSelect, "ReportUnSelect");
        BindUi(ref _reportSelect, "ReportSelect");
        BindUi(ref _reportInteractable, "Report");
        BindUi(ref _reportPressableButtonHoloLens2, "Report");
    }


    protected override void InitListener()
    {
    }

    #endregion

    public override void Init()
    {
        MRTKButtonListener.AddListener(_reportInteractable, _reportPressableButtonHoloLens2,
            OnReportEnter, OnReportExit, OnReportPressed, OnReportRelease);
    }


    #region 按钮监听 方法

    private void OnReportEnter()
    {
        DisPlayObj(true, _reportSelect);
        DisPlayObj(false, _reportUnSelect);
    }

    private void OnReportExit()
    {
        DisPlayObj(false, _reportSelect);
        DisPlayObj(true, _reportUnSelect);
    }

    private void OnReportPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReportRelease()
    {
        // Releases made after the pointer left the button and the finger stopped touching it are
        // ignored.
        if (!_reportInteractable.HasFocus && !_reportPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        GetEntity<MeshOutline>("xsq").enabled = false;
        AudioFrameComponent.Instance.StopBackgroundAudio();
        AudioFrameComponent.Instance.PlayEffectAudio("语音播放2");
        // Waiting for the clip's length keeps the repair view from appearing before the spoken
        // prompt has ended.
        await UniTask.Delay(TimeSpan.FromSeconds(AudioFrameComponent.Instance.GetEffectAudioLength("语音播放2")));
        ShowView(typeof(MeterFailureIncidentUnderRepair));
    }

    #endregion
}
