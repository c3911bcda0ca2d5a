/*
 * Score view shown after a successful upload. Init waits one frame, plays a voice clip and wires
 * the ReturnMain button. It then writes the stored score out of five, read from the submit
 * component. A release that is still on the button waits 245 ms for the unpress sound and hides
 * this view and the Env entity. It then shows the asset-bundle loading view and loads SelectModel.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
[ViewGenerateScripts("Assets/Scripts/HotUpdate/UI/GenerateCode", "VallezaFramework", "UI")]
public class MeterFailureIncidentScore : BaseWindow
{
    #region 脚本工具生成的代码

    private TextMeshProUGUI _score;
    private Image _returnMainUnSelect;
    private Image _returnMainSelect;
    private GameObject _returnMain;
    private Interactable _returnMainInteractable;
    private PressableButtonHoloLens2 _returnMainPressableButtonHoloLens2;

    protected override void InitView()
    {
        BindUi(ref _score, "Score");
        BindUi(ref _returnMainUnSelect, "ReturnMainUnSelect");
        BindUi(ref _returnMainSelect, "ReturnMainSelect");
        BindUi(ref _returnMain, "ReturnMain");
        BindUi(ref _returnMainInteractable, "ReturnMain");
        BindUi(ref _returnMainPressableButtonHoloLens2, "ReturnMain");
    }


    protected override void InitListener()
    {
    }

    #endregion

    public override async void Init()
    {
        await UniTask.NextFrame();
        AudioFrameComponent.Instance.PlayEffectAudio("成绩已上传");
        MRTKButtonListener.AddListener(_returnMainInteractable, _returnMainPressableButtonHoloLens2, OnReturnMainEnter,
            OnReturnMainExit, OnReturnMainPressed, OnReturnMainRelease);
        // The score is a float written with its default ToString, so the SetScore(5f) used in
        // assessment mode shows "5/5"; the divisor is fixed at 5 and does not read maxScore.
        _score.text = ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetScore()+"/5";
    }


    #region 按钮监听 方法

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
        // A release with neither focus nor touch on the button is ignored.
        if (!_returnMainInteractable.HasFocus && !_returnMainPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        DisplayEntity(false,"Env");
        ShowView(typeof(SceneAssetBundleLoad));
        // Single mode unloads every open scene, this drill included, when SelectModel loads.
        SceneLoad("SelectModel", LoadSceneMode.Single);
    }

    #endregion
}
