/*
 * One selectable entry of the inspection checklist. Releasing its button plays the release sound,
 * waits 245 ms and reports the item's group and index to the InspectionTable2 instance held by
 * ListenerFrameComponent, which decides what gets selected. The item changes its own look and flag
 * only when the table calls OnSelect or OnUnSelect. Hover does nothing.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class InspectionTable2Item : ChildBaseWindow
{
    /// <summary>
    /// Read by InspectionTable2.Score; true only after OnSelect and until the next OnUnSelect.
    /// </summary>
    public bool isSelect;
    /// <summary>
    /// Tells the table which list to search, so it must match the group this item is bound under,
    /// or the press is applied to a different group.
    /// </summary>
    public InspectionTable2ItemType _itemType;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        MRTKButtonListener.AddListener(_eventInteractable, _eventPressableButtonHoloLens2, OnEventEnter, OnEventExit, OnEventPressed, OnEventRelease);
    }

    private void OnEventEnter()
    {

    }

    private void OnEventExit()
    {

    }

    private async void OnEventPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnEventRelease()
    {
        if (!_eventInteractable.HasFocus && !_eventPressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        // The item does not select itself here; the table selects it and deselects its pair
        // partner.
        ListenerFrameComponent.Instance.inspectionTable2.OnSelect(_itemType, itemIndex);
    }
    /// <summary>
    /// 初始化UI控件
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _unSelect, "UnSelect");
        BindUi(ref _select, "Select");
        BindUi(ref _eventInteractable, "Event");
        BindUi(ref _eventPressableButtonHoloLens2, "Event");
    }

    /// <summary>
    /// 初始化监听
    /// </summary>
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

    #region 生成的代码
    private Image _unSelect;
    private Image _select;
    private Interactable _eventInteractable;
    private PressableButtonHoloLens2 _eventPressableButtonHoloLens2;
    #endregion
}
