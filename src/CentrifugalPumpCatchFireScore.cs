/*
 * Displays the uploaded drill score with a return button that leaves the scene. Init waits one
 * frame, plays the upload-done audio, writes the submit component's score over a fixed maximum of
 * 5, and wires the return button's hover, press and release callbacks. InitView binds the controls
 * under Follow.
 */
using VallezaFramework;
using System;
using Cysharp.Threading.Tasks;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// 离心泵着火反事故演练场景-演练成绩
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireScore: BaseWindow
{
    #region 生成代码

    private Follow _followFollow;
    private TextMeshProUGUI _score;
    private Image _returnMainUnSelect;
    private Image _returnMainSelect;
    private GameObject _returnMain;
    private Interactable _returnMainInteractable;
    private PressableButtonHoloLens2 _returnMainPressableButtonHoloLens2;

    #endregion

    public override async void Init()
    {
        await UniTask.NextFrame();
        AudioFrameComponent.Instance.PlayEffectAudio("成绩已上传");
        // The float score is written as is. A run uploaded after the valve step shows 3/5, and one
        // that reached the motor step shows 5/5.
        _score.text = ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetScore()+"/5";
        MRTKButtonListener.AddListener(_returnMainInteractable,_returnMainPressableButtonHoloLens2, OnReturnMainEnter, OnReturnMainExit, OnReturnMainPressed,OnReturnMainRelease);
    }
    
    private void OnReturnMainEnter()
    {
        DisPlayObj(true, _returnMainSelect);
        DisPlayObj(false, _returnMainUnSelect);
    }
    
    private void OnReturnMainExit()
    {
        DisPlayObj(false, _returnMainSelect);
        DisPlayObj(true, _returnMainUnSelect);
    }

    private void OnReturnMainPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnMainRelease()
    {
        // Only a release made while the button still has focus or is being touched counts.
        if (!_returnMainInteractable.HasFocus && !_returnMainPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // After a 245 ms pause for the unpress sound, hides this window and the Env entity, shows
        // the loading view and loads SelectModel.
        HideThisView();
        DisplayEntity(false,"Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel");
    }
    protected override void InitView()
    {
        BindUi(ref _followFollow,"Follow");
        BindUi(ref _score,"Follow/Score");
        BindUi(ref _returnMainUnSelect,"Follow/ReturnMainUnSelect");
        BindUi(ref _returnMainSelect,"Follow/ReturnMainSelect");
        BindUi(ref _returnMain,"Follow/ReturnMain");
        BindUi(ref _returnMainInteractable,"Follow/ReturnMain");
        BindUi(ref _returnMainPressableButtonHoloLens2,"Follow/ReturnMain");
    }

    protected override void InitListener()
    {
    }
}
