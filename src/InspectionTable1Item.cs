/*
 * One selectable entry of the inspection table: a button with selected and unselected images and
 * an isSelect flag. Pressing it does not change the item directly. After the release delay it
 * calls InspectionTable1.OnSelect with its group and index, which calls OnSelect here and
 * OnUnSelect on the paired item. Score later reads isSelect.
 */
using System;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class InspectionTable1Item : ChildBaseWindow
{
    private Image _unSelect;
    private Image _select;
    private Interactable _eventInteractable;
    private PressableButtonHoloLens2 _eventPressableButtonHoloLens2;

    public bool isSelect;
    
    /// <summary>
    /// The group this item belongs to; it is sent with itemIndex so the table searches the right
    /// list.
    /// </summary>
    public InspectionTable1ItemType _itemType;
    public override void Init()
    {
        MRTKButtonListener.AddListener(_eventInteractable, _eventPressableButtonHoloLens2, OnEventEnter, OnEventExit, OnEventPressed, OnEventRelease);
    }

    /// <summary>
    /// Hover does nothing here; the images change only on selection.
    /// </summary>
    private void OnEventEnter()
    {
    }

    private void OnEventExit()
    {
    }

    private void OnEventPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnEventRelease()
    {
        if (!_eventInteractable.HasFocus && !_eventPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.inspectionTable1.OnSelect(_itemType, itemIndex);
    }

    protected override void InitView()
    {
        this.BindUi<Image>(ref _unSelect, "UnSelect");
        this.BindUi<Image>(ref _select, "Select");
        this.BindUi<Interactable>(ref _eventInteractable, "Event");
        this.BindUi<PressableButtonHoloLens2>(ref _eventPressableButtonHoloLens2, "Event");
    }

    protected override void InitListener()
    {
    }

    public override void OnSelect()
    {
        base.OnSelect();
        DisPlayObj(true, _select);
        DisPlayObj(false, _unSelect);
        // Set after the images swap; InspectionTable1.Score reads it.
        isSelect = true;
    }

    public override void OnUnSelect()
    {
        base.OnUnSelect();
        DisPlayObj(false, _select);
        DisPlayObj(true, _unSelect);
        isSelect = false;
    }
}
