/*
 * Window shown after a practice submission, offering a single Return button back to model
 * selection. InitView binds the button's two highlight images and its input components. Init
 * registers the enter, exit, press and release handlers, which swap the highlights and play click
 * sounds.
 */
using System;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using static VallezaFramework.RuntimeDataFrameComponent;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable1Finished : BaseWindow
{
    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    public override void Init()
    {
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

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnReleased()
    {
        // Ignores releases where the button has neither focus nor a touching finger.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        // Hides the Env entity and shows the SceneAssetBundleLoad view before loading SelectModel
        // with LoadSceneMode.Single, which unloads the scenes that are currently open.
        DisplayEntity(false, "Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel", LoadSceneMode.Single);
    }

    protected override void InitView()
    {
        this.BindUi<Image>(ref _returnUnSelect, "DialogSmall/ReturnUnSelect");
        this.BindUi<Image>(ref _returnSelect, "DialogSmall/ReturnSelect");
        this.BindUi<Interactable>(ref _returnInteractable, "DialogSmall/Return");
        this.BindUi<PressableButtonHoloLens2>(ref _returnPressableButtonHoloLens2, "DialogSmall/Return");
    }

    protected override void InitListener()
    {
    }
}
