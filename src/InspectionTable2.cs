/*
 * Builds an inspection checklist window with two groups of paired toggle items, an answer key, and
 * close and submit buttons. InitView binds the child items and gives each one its list position as
 * its index. Init then fills the answer key, initializes the items and wires the buttons. When an
 * item reports a press, OnSelect selects it and deselects its pair partner, so each pair of
 * indices acts as a two-way choice. Score counts the selected items whose index is in the answer
 * key, and Submit hands over to the confirmation window.
 */
#region 引用
using System.Collections.Generic;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
#endregion


[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable2 : BaseWindow
{
	#region 字段

	#endregion


	#region 方法
	/// <summary>
	/// 初始化
	/// </summary>
	public override async void Init()
	{
		// Cleared first because Dictionary.Add throws on an existing key, so a second Init would
		// fail without it.
		Inspection.Clear();
		// Answer key: the item indices that earn points when selected. Only even indices are
		// listed, so in each pair the first item is the scoring one.
		Inspection.Add(InspectionTable2ItemType.AcidificationArea, new List<int>() { 0, 2, 4, 6, 8 });
		Inspection.Add(InspectionTable2ItemType.CoolingSystem, new List<int>() { 0, 2, 4, 6 });

		// Each item's own Init registers its button listener; this relies on the lists already
		// bound in InitView.
		foreach (InspectionTable2Item acidificationArea in _acidificationArea)
		{
			acidificationArea.Init();
		}
		foreach (InspectionTable2Item coolingSystem in _coolingSystem)
		{
			coolingSystem.Init();
		}

        // The Interactable and the pressable button both come from the same Close object, and the
        // listener gets hover, press and release callbacks.
        MRTKButtonListener.AddListener(_closeInteractable, _closePressableButtonHoloLens2, OnCloseEnter, OnCloseExit, OnClosePressed, OnCloseReleased);
        MRTKButtonListener.AddListener(_submitInteractable, _submitPressableButtonHoloLens2, OnSubmitEnter, OnSubmitExit, OnSubmitPressed, OnSubmitReleased);

    }

    /// <summary>
    /// Hover swaps to the highlighted image; OnCloseExit swaps back.
    /// </summary>
    private void OnCloseEnter()
    {
        DisPlayObj(true, _closeSelect);
        DisPlayObj(false, _closeUnSelect);
    }

    private void OnCloseExit()
    {
        DisPlayObj(false, _closeSelect);
        DisPlayObj(true, _closeUnSelect);
    }

    private void OnClosePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnCloseReleased()
    {
        // Ignores a release when the pointer neither has focus nor is touching the button, so
        // letting go after moving off the button does nothing.
        if (!_closeInteractable.HasFocus && !_closePressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Waits 245 ms after the release sound before hiding the window.
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        HideThisView();
    }

    private void OnSubmitEnter()
    {
        DisPlayObj(true, _submitSelect);
        DisPlayObj(false, _submitUnSelect);
    }

    private void OnSubmitExit()
    {
        DisPlayObj(false, _submitSelect);
        DisPlayObj(true, _submitUnSelect);
    }

    private void OnSubmitPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnSubmitReleased()
    {
        if (!_submitInteractable.HasFocus && !_submitPressableButtonHoloLens2.IsTouching)
            return;

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));
        // The checklist is hidden before the confirmation window is shown; cancelling there shows
        // this window again.
        HideThisView();

        ShowView(typeof(InspectionTable2SubmitSure));
    }

    /// <summary>
    /// 初始化UI控件
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _followFollow, "Follow");
        BindUi(ref _acidificationArea, "Follow/AcidificationArea");
        // Each item gets its position in the list as its index, which OnSelect, the answer key and
        // Score all compare against.
        for (int i = 0; i < _acidificationArea.Count; i++)
        {
            _acidificationArea[i].ViewStartInit();
            _acidificationArea[i].InitData(i);
        }
        BindUi(ref _coolingSystem, "Follow/CoolingSystem");
        for (int i = 0; i < _coolingSystem.Count; i++)
        {
            _coolingSystem[i].ViewStartInit();
            _coolingSystem[i].InitData(i);
        }
        BindUi(ref _closeUnSelect, "Follow/CloseUnSelect");
        BindUi(ref _closeSelect, "Follow/CloseSelect");
        BindUi(ref _closeInteractable, "Follow/Close");
        BindUi(ref _closePressableButtonHoloLens2, "Follow/Close");
        BindUi(ref _submitUnSelect, "Follow/SubmitUnSelect");
        BindUi(ref _submitSelect, "Follow/SubmitSelect");
        BindUi(ref _submitInteractable, "Follow/Submit");
        BindUi(ref _submitPressableButtonHoloLens2, "Follow/Submit");
    }

    /// <summary>
    /// 初始化监听
    /// </summary>
    protected override void InitListener()
    {

    }

	#region 监听事件
	/// <summary>
	/// Called by an item after its button is released. It selects every item in the named group
	/// whose index matches, then deselects the pair partner: an even index pairs with index + 1 and
	/// an odd one with index - 1. For example, index 3 selects item 3 and deselects item 2, and
	/// index 4 selects 4 and deselects 5. Selecting an item that is already selected leaves it
	/// selected.
	/// </summary>
	[AddListenerEvent]
    private void OnSelect(InspectionTable2ItemType itemType, int index)
    {
		switch (itemType)
		{
            case InspectionTable2ItemType.AcidificationArea:
                foreach (var item in _acidificationArea)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
					}
				}
				{
				if (index % 2 == 0)
				{
					foreach (InspectionTable2Item item in _acidificationArea)
					{
						if (item.itemIndex == index + 1)
						{
							item.OnUnSelect();
						}
					}
				}
				else if (index % 2 == 1)
				{
					foreach (InspectionTable2Item item in _acidificationArea)
					{
						if (item.itemIndex == index - 1)
						{
							item.OnUnSelect();
						}
					}
				}
				}
                break;
            // Same pairing rule as above, applied to the cooling system list.
            case InspectionTable2ItemType.CoolingSystem:
				foreach (var item in _coolingSystem)
				{
					if (item.itemIndex == index)
					{
						item.OnSelect();
                    }
                }
                {
                if (index % 2 == 0)
                {
					foreach (InspectionTable2Item item in _coolingSystem)
					{
						if (item.itemIndex == index + 1)
						{
							item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
					foreach (InspectionTable2Item item in _coolingSystem)
					{
						if (item.itemIndex == index - 1)
						{
							item.OnUnSelect();
                        }
                    }
                }
                }
                break;
		}
    }

	/// <summary>
	/// Turns the Follow solver on; OnCloseFollow turns it off, so the window stops being
	/// repositioned by it.
	/// </summary>
	[AddListenerEvent]
    private void OnOpenFollow()
    {
        _followFollow.enabled = true;
    }

	[AddListenerEvent]
    private void OnCloseFollow()
    {
        _followFollow.enabled = false;
    }

    /// <summary>
    /// Adds 2 points for each selected item whose index is in the answer key. Selected items
    /// outside the key add nothing, and nothing is subtracted. With the key from Init, selecting
    /// 0,2,4,6,8 and 0,2,4,6 gives 5×2 + 4×2 = 18, the most possible. Indexing Inspection by key
    /// needs Init to have run first, or a KeyNotFoundException is thrown.
    /// </summary>
    [AddListenerEvent]
    public int Score()
    {
        int score = 0;
        foreach (var AcidificationAreaItem in _acidificationArea)
        {
            if (AcidificationAreaItem.isSelect && Inspection[InspectionTable2ItemType.AcidificationArea].Contains(AcidificationAreaItem.itemIndex))
            {
                score += 2;
            }
        }
        foreach (var CoolingSystemItem in _coolingSystem)
        {
            if (CoolingSystemItem.isSelect && Inspection[InspectionTable2ItemType.CoolingSystem].Contains(CoolingSystemItem.itemIndex))
            {
                score += 2;
            }
        }

        return score;
    }

	#endregion

	#endregion
	/// <summary>
	/// Answer key for each group, filled in Init and read by Score.
	/// </summary>
	public Dictionary<InspectionTable2ItemType, List<int>> Inspection = new Dictionary<InspectionTable2ItemType, List<int>>();


	#region 生成的代码
    private Follow _followFollow;
    private List<InspectionTable2Item> _acidificationArea;
    private List<InspectionTable2Item> _coolingSystem;
    private Image _closeUnSelect;
    private Image _closeSelect;
    private Interactable _closeInteractable;
    private PressableButtonHoloLens2 _closePressableButtonHoloLens2;
    private Image _submitUnSelect;
    private Image _submitSelect;
    private Interactable _submitInteractable;
    private PressableButtonHoloLens2 _submitPressableButtonHoloLens2;
    #endregion
}
