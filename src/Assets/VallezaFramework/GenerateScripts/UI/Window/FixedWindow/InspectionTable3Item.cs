/*
 * One selectable cell of the inspection table, identified by its row _itemType and by itemIndex.
 * Releasing its button does not change the cell itself; it calls the table's OnSelect with both
 * values. The table then calls OnSelect on this cell and OnUnSelect on its paired neighbour. Those
 * two methods swap the Select and UnSelect images and set isSelect, which the table's Score reads.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class InspectionTable3Item : ChildBaseWindow
{
    private Image _unSelect;
    private Image _select;
    private Interactable _eventInteractable;
    private PressableButtonHoloLens2 _eventPressableButtonHoloLens2;
    /// <summary>
    /// Selection flag that the table's Score checks; OnSelect and OnUnSelect are the only places
    /// shown that change it.
    /// </summary>
    public bool isSelect;
    /// <summary>
    /// Row that is reported to the table on release. It is not assigned in this class, and if it
    /// differs from the list the item is bound into, the press updates the wrong row.
    /// </summary>
    public InspectionTable3ItemType _itemType;
    public override void Init()
    {
        // 监听方法
        MRTKButtonListener.AddListener(_eventInteractable, _eventPressableButtonHoloLens2, OnEventEnter, OnEventExit, OnEventPressed, OnEventRelease);
    }

    private void OnEventEnter()
    {

    }

    private void OnEventExit()
    {

    }
    void OnEventPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnEventRelease()
    {
        if (!_eventInteractable.HasFocus && !_eventPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        ListenerFrameComponent.Instance.inspectionTable3.OnSelect(_itemType, itemIndex);
    }

    /// <summary>
    /// 定义了Ui要怎么加载,帮助ui去给自己的字段赋值(将父级上需要引用的子对象挂载到字段上)
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _unSelect, "UnSelect");
        BindUi(ref _select, "Select");
        BindUi(ref _eventInteractable, "Event");
        BindUi(ref _eventPressableButtonHoloLens2, "Event");
    }

    protected override void InitListener()
    {
    }


    public override void OnSelect()
    {
        base.OnSelect();
        DisPlayObj(true, _select);
        DisPlayObj(false, _unSelect);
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
