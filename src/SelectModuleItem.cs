/*
 * One entry in the module selection list. Hovering asks the parent SelectModule to highlight this
 * item alone, and leaving restores the unselected mask. Pressing plays the press sound. A release
 * while still focused or touching plays the release sound and, after 245 ms, passes itemIndex to
 * SelectModule.OnSelect. The parent is reached through
 * ListenerFrameComponent.Instance.selectModule, so that reference must be set before these buttons
 * are used.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class SelectModuleItem : ChildBaseWindow
{
    // 未选中遮罩
    private GameObject _unSelect;
    // 选中遮罩
    private GameObject _select;

    private PressableButtonHoloLens2 _eventPressableButtonHoloLens2;
    
    private Interactable _eventInteractable;
    /// <summary>
    /// prefab初始化
    /// </summary>
    public override void Init()
    {
        // Relies on InitView having bound the button fields; a null interactable throws inside
        // AddListener.
        MRTKButtonListener.AddListener(_eventInteractable,_eventPressableButtonHoloLens2,OnEventEnter,OnEventExit,OnEventPressed,OnEventRelease);
    }

    private void OnEventEnter()
    {
        // Goes through the parent so every other item is unselected at the same time.
        ListenerFrameComponent.Instance.selectModule.OnEnter(itemIndex);
    }
    
    /// <summary>
    /// Only this item is reset; the others keep their current masks.
    /// </summary>
    private void OnEventExit()
    {
        DisPlayObj(false, _select);
        DisPlayObj(true, _unSelect);
    }

    private void OnEventPressed()
    {
        //播放按钮按下音效
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
     
    }

    private async void OnEventRelease()
    {
        // Skips releases that happen after the hand has left the button.
        if (!_eventInteractable.HasFocus && !_eventPressableButtonHoloLens2.IsTouching) { return; }
//播放
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245), ignoreTimeScale: false);
   
        ListenerFrameComponent.Instance.selectModule.OnSelect(itemIndex);
    }
    
    /// <summary>
    /// 视图视图初始化
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _unSelect,"UnSelect");
        BindUi(ref _select,"Select");
        // Both button types are bound from the same object named Event.
        BindUi(ref _eventPressableButtonHoloLens2, "Event");
        BindUi(ref _eventInteractable, "Event");
    }

    /// <summary>
    /// 视图监听初始化
    /// </summary>
    protected override void InitListener()
    {
  
        
    }
    /// <summary>
    /// 选中
    /// </summary>
    public override void OnSelect()
    {
        // The base call runs first, then the select mask is shown and the unselected mask hidden.
        base.OnSelect();
        DisPlayObj(false, _unSelect);
        DisPlayObj(true, _select);
    }
    /// <summary>
    /// 未选中
    /// </summary>
    public override void OnUnSelect()
    {
        base.OnUnSelect();
        DisPlayObj(true, _unSelect);
        DisPlayObj(false, _select);
    }
    
}
