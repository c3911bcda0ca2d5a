/*
 * Result window for module three that shows the submitted score and a button that returns to model
 * selection. Init waits one frame, plays the closing voice clip, writes the score text and then
 * registers the button callbacks. The button swaps its selected and unselected images on hover and
 * plays sounds on press and release.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module3Score : BaseWindow
{
    private Follow _followFollow;
    private TextMeshProUGUI _score;
    private Image _returnMainUnSelect;
    private Image _returnMainSelect;
    private GameObject _returnMain;
    private Interactable _returnMainInteractable;
    private PressableButtonHoloLens2 _returnMainPressableButtonHoloLens2;

    public override async void Init()
    {
        await UniTask.NextFrame();
        AudioFrameComponent.Instance.PlayEffectAudio("模块二三四的三个结束语音");
        // Appends "/18" to the score returned by the submit component, so a score of 12 displays
        // as "12/18".
        _score.text = ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetScore() + "/18";
        MRTKButtonListener.AddListener(_returnMainInteractable, _returnMainPressableButtonHoloLens2, OnReturnMainEnter,
            OnReturnMainExit, OnReturnMainPressed,
            OnReturnMainRelease);
    }

    

    private void OnReturnMainEnter()
    {
        DisPlayObj(true,_returnMainSelect);
        DisPlayObj(false,_returnMainUnSelect);
    }

    private void OnReturnMainExit()
    {
        DisPlayObj(false,_returnMainSelect);
        DisPlayObj(true,_returnMainUnSelect);
    }

    private void OnReturnMainPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnMainRelease()
    {
        // Ignores a release unless the button still has focus or is being touched.
        if (_returnMainInteractable.HasFocus == false &&
            _returnMainPressableButtonHoloLens2.IsTouching == false)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // After the 245 ms wait it hides this window and the Env entity, shows the loading view
        // and loads SelectModel.
        HideThisView();
        DisplayEntity(false, "Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel");
    }


    /// <summary>
    /// 初始化View层级的UI控件
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _followFollow,"Follow");
        // The label and button sit under the Follow child, and the ReturnMain node is bound three
        // times, as a GameObject, an Interactable and a pressable button.
        BindUi(ref _score, "Follow/Score");
        BindUi(ref _returnMainUnSelect, "Follow/ReturnMainUnSelect");
        BindUi(ref _returnMainSelect, "Follow/ReturnMainSelect");
        BindUi(ref _returnMain, "Follow/ReturnMain");
        BindUi(ref _returnMainInteractable, "Follow/ReturnMain");
        BindUi(ref _returnMainPressableButtonHoloLens2, "Follow/ReturnMain");
    }

    protected override void InitListener()
    {
    }
}
