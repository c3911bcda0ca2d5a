/*
 * Shows the uploaded assessment score and a button back to scene selection. Init waits a frame,
 * plays a clip and writes the score from the shared submit component over a fixed maximum of 5. It
 * then attaches the return button's MRTK callbacks. The release handler hides this view and the
 * environment, shows the loading view and loads the SelectModel scene.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 成绩
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class FlangeLeakScore : BaseWindow
{
    #region Module
    private TextMeshProUGUI _score;
    
    private Image _returnMainUnSelect;

    private Image _returnMainSelect;

    private GameObject _returnMain;

    private Microsoft.MixedReality.Toolkit.UI.Interactable _returnMainInteractable;

    private Microsoft.MixedReality.Toolkit.UI.PressableButtonHoloLens2 _returnMainPressableButtonHoloLens2;

    #endregion
    public override async void Init()
    {
        await UniTask.NextFrame();
        AudioFrameComponent.Instance.PlayEffectAudio("成绩已上传");
        // The float score is joined to the text as is: 5 shows 5/5 and 0 shows 0/5. The
        // denominator is fixed here and is not read from maxScore.
        _score.text = ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetScore() + "/5";
        MRTKButtonListener.AddListener(_returnMainInteractable, _returnMainPressableButtonHoloLens2, OnReturnMainEnter, OnReturnMainExit, OnReturnMainPressed, OnReturnMainRelease);
    }
    #region Event
    
       
       
    /// <summary>
    /// 返回主目录-鼠标进入时触发Event
    /// </summary>
    private void OnReturnMainEnter()
    {
        DisPlayObj(true,_returnMainSelect);
        DisPlayObj(false,_returnMainUnSelect);
    }
    /// <summary>
    /// 返回主目录-鼠标退出时触发Event
    /// </summary>
    private void OnReturnMainExit()
    {
        DisPlayObj(false,_returnMainSelect);
        DisPlayObj(true,_returnMainUnSelect);
    }
    /// <summary>
    /// 返回主目录-鼠标按下时触发Event
    /// </summary>
    private void OnReturnMainPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    /// <summary>
    /// 返回主目录-鼠标抬起时触发Event
    /// </summary>
    private async void OnReturnMainRelease()
    {
        // Releases made while the button neither has focus nor is touched are ignored, so dragging
        // off the button cancels the press.
        if (!_returnMainInteractable.HasFocus && !_returnMainPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The 245 ms pause separates the unpress sound from the view teardown and the scene load.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        DisplayEntity(false,"Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel",LoadSceneMode.Single);
    }
    
    #endregion
    
    #region InitView

    protected override void InitView()
    {
        BindUi(ref _score, "Follow/Score");
        BindUi(ref _returnMainUnSelect, "Follow/ReturnMainUnSelect");
        BindUi(ref _returnMainSelect, "Follow/ReturnMainSelect");
        // _returnMain, the Interactable and the pressable button all bind to the same
        // Follow/ReturnMain object.
        BindUi(ref _returnMain, "Follow/ReturnMain");
        BindUi(ref _returnMainInteractable, "Follow/ReturnMain");
        BindUi(ref _returnMainPressableButtonHoloLens2, "Follow/ReturnMain");
    }

    protected override void InitListener()
    {
        
    }

    #endregion
}
