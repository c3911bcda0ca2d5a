/*
 * Dialog with a single Return button, which InspectionTable3SubmitSure shows after a practice-mode
 * submission. Releasing Return hides this window and the "Env" entity, then shows the
 * SceneAssetBundleLoad view. It then loads SelectModel with LoadSceneMode.Single, which unloads
 * the scenes currently loaded.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable3Finished : BaseWindow
{
    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    public override void Init()
    {
        // 监听方法
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnReleased);
    }

    private void OnReturnEnter()
    {
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnUnSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnUnSelect);
    }
    void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnReturnReleased()
    {
        // A release is ignored when the button has neither focus nor a touch, as with the other
        // buttons in these windows.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        DisplayEntity(false, "Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel", LoadSceneMode.Single);
    }

    /// <summary>
    /// 定义了Ui要怎么加载,帮助ui去给自己的字段赋值(将父级上需要引用的子对象挂载到字段上)
    /// </summary>
    protected override void InitView()
    {
        // The Interactable and the PressableButtonHoloLens2 are both taken from
        // DialogSmall/Return; the release guard checks both.
        BindUi(ref _returnUnSelect, "DialogSmall/ReturnUnSelect");
        BindUi(ref _returnSelect, "DialogSmall/ReturnSelect");
        BindUi(ref _returnInteractable, "DialogSmall/Return");
        BindUi(ref _returnPressableButtonHoloLens2, "DialogSmall/Return");
    }

    protected override void InitListener()
    {
    }
}
