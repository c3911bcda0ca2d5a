/*
 * A yes/no prompt. Sure plays its sound, waits 245 ms, hides the prompt and calls SceneEsc; Cancel
 * waits the same time and only hides the prompt. Both release handlers go on only if the button
 * still has focus or is still touched. The focus handlers do nothing here.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class ExitSure : BaseWindow
{
    //*代码生成复制开始处
    Interactable _sureInteractable;
    PressableButtonHoloLens2 _surePressableButtonHoloLens2;
    Interactable _cancelInteractable;
    PressableButtonHoloLens2 _cancelPressableButtonHoloLens2;
    //*代码生成复制结束处

    public override void Init()
    {
        MRTKButtonListener.AddListener(_sureInteractable, _surePressableButtonHoloLens2, OnSureEnter, OnSureExit, OnSurePressed, OnSureRelease);
        MRTKButtonListener.AddListener(_cancelInteractable, _cancelPressableButtonHoloLens2, OnCancelEnter, OnCancelExit, OnCancelPressed, OnCancelRelease);
    }

    void OnSureEnter()
    {
    }

    void OnSureExit()
    {
    }

    void OnSurePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
    }
    
    /// <summary>
    /// Returns when the button has neither focus nor touch, so a release that ends away from it
    /// does not exit.
    /// </summary>
    private async void OnSureRelease()
    {
        if (!_sureInteractable.HasFocus && !_surePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        // Hides the prompt first, then calls the scene loader's SceneEsc.
        SceneLoadFrameComponent.Instance.SceneEsc();
    }

    void OnCancelEnter()
    {
    }

    void OnCancelExit()
    {
    }

    void OnCancelPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
    }

    /// <summary>
    /// Uses the same guard and delay as OnSureRelease, but only closes the prompt.
    /// </summary>
    private async void OnCancelRelease()
    {
        if (!_cancelInteractable.HasFocus && !_cancelPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
    }

    //*代码生成复制开始处
    protected override void InitView()
    {
        this.BindUi(ref _sureInteractable,"Sure");
        this.BindUi(ref _surePressableButtonHoloLens2,"Sure");
        this.BindUi(ref _cancelInteractable,"Cancel");
        this.BindUi(ref _cancelPressableButtonHoloLens2,"Cancel");
    }

    protected override void InitListener()
    {
    }
    //*代码生成复制结束处
}
