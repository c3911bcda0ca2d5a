/*
 * Shows a checklist window of three groups of paired items, lets the user pick at most one item of
 * each pair, and scores the picks against a fixed answer set. InitView binds the item lists and
 * buttons and passes each item its position; Init then builds the answer dictionary and registers
 * the item and button listeners. Item buttons call back through ListenerFrameComponent into
 * OnSelect, which flips the pair, and Score reads each item's isSelect flag. Submit hands over to
 * the InspectionTable1SubmitSure confirmation window.
 */
using System;
using System.Collections.Generic;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.Events;
using static VallezaFramework.RuntimeDataFrameComponent;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable1 : BaseWindow
{
    private Follow _followFollow;
    /// <summary>
    /// InitView fills these from the TankArea, PumpingArea and DCS children. OnSelect and Score
    /// match entries by itemIndex, not by list position.
    /// </summary>
    private List<InspectionTable1Item> _tankArea;
    private List<InspectionTable1Item> _pumpingArea;
    private List<InspectionTable1Item> _dCS;
    private Image _closeUnSelect;
    private Image _closeSelect;
    private Interactable _closeInteractable;
    private PressableButtonHoloLens2 _closePressableButtonHoloLens2;
    private Image _submitUnSelect;
    private Image _submitSelect;
    private Interactable _submitInteractable;
    private PressableButtonHoloLens2 _submitPressableButtonHoloLens2;

    /// <summary>
    /// Answer key listing, for each group, the itemIndex values that earn points when selected.
    /// Each hit adds 2, so the 7, 8 and 1 entries give at most 32 when every listed item exists and
    /// is selected.
    /// </summary>
    public Dictionary<InspectionTable1ItemType, List<int>> Inspection = new Dictionary<InspectionTable1ItemType, List<int>>();

    public override async void Init()
    {
        // Clearing first lets Init run again, since Dictionary.Add throws on a key that is already
        // present.
        Inspection.Clear();
        Inspection.Add(InspectionTable1ItemType.TankArea, new List<int> { 0, 2, 4, 6, 8, 10, 12 });
        Inspection.Add(InspectionTable1ItemType.PumpingArea, new List<int> { 0, 2, 4, 6, 8, 10, 12, 14 });
        Inspection.Add(InspectionTable1ItemType.DCS, new List<int> { 0 });
        // Item Init registers each item's button listener. These loops need InitView to have
        // filled the lists already.
        foreach (var item in _tankArea)
        {
            item.Init();
        }

        foreach (var item in _pumpingArea)
        {
            item.Init();
        }

        foreach (var item in _dCS)
        {
            item.Init();
        }

        MRTKButtonListener.AddListener(_closeInteractable, _closePressableButtonHoloLens2, OnCloseEnter, OnCloseExit, OnClosePressed, OnCloseReleased);
        MRTKButtonListener.AddListener(_submitInteractable, _submitPressableButtonHoloLens2, OnSubmitEnter, OnSubmitExit, OnSubmitPressed, OnSubmitReleased);
    }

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
        // The release counts only if the button still has focus or a finger is still touching it,
        // so letting go after moving away does nothing.
        if (!_closeInteractable.HasFocus && !_closePressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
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
        if (!_submitInteractable.HasFocus && !_submitPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // After the same 245 ms wait, this window is hidden and the confirmation window is shown;
        // its Cancel shows this window again.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(InspectionTable1SubmitSure));
    }


    protected override void InitView()
    {
        // Every other path sits under Follow, the object whose Follow solver OnOpenFollow and
        // OnCloseFollow switch on and off.
        this.BindUi<Follow>(ref _followFollow, "Follow");
        this.BindUi<InspectionTable1Item>(ref _tankArea, "Follow/TankArea");
        for (int i = 0; i < _tankArea.Count; i++)
        {
            _tankArea[i].ViewStartInit();
            // Each item gets its position within its own list, so each of the three groups counts
            // from 0 on its own.
            _tankArea[i].InitData(i);
        }

        this.BindUi<InspectionTable1Item>(ref _pumpingArea, "Follow/PumpingArea");
        for (int i = 0; i < _pumpingArea.Count; i++)
        {
            _pumpingArea[i].ViewStartInit();
            _pumpingArea[i].InitData(i);
        }

        this.BindUi<InspectionTable1Item>(ref _dCS, "Follow/DCS");
        for (int i = 0; i < _dCS.Count; i++)
        {
            _dCS[i].ViewStartInit();
            _dCS[i].InitData(i);
        }

        // Close and Submit each bind two components on one object: Interactable for focus and
        // PressableButtonHoloLens2 for touch, which the release handlers both check.
        this.BindUi<Image>(ref _closeUnSelect, "Follow/CloseUnSelect");
        this.BindUi<Image>(ref _closeSelect, "Follow/CloseSelect");
        this.BindUi<Interactable>(ref _closeInteractable, "Follow/Close");
        this.BindUi<PressableButtonHoloLens2>(ref _closePressableButtonHoloLens2, "Follow/Close");
        this.BindUi<Image>(ref _submitUnSelect, "Follow/SubmitUnSelect");
        this.BindUi<Image>(ref _submitSelect, "Follow/SubmitSelect");
        this.BindUi<Interactable>(ref _submitInteractable, "Follow/Submit");
        this.BindUi<PressableButtonHoloLens2>(ref _submitPressableButtonHoloLens2, "Follow/Submit");
    }

    protected override void InitListener()
    {
    }

    /// <summary>
    /// Marked for the listener framework, so InspectionTable1Item can reach it through
    /// ListenerFrameComponent.Instance.inspectionTable1.
    /// </summary>
    [AddListenerEvent]
    private void OnSelect(InspectionTable1ItemType itemType, int index)
    {
        // Items pair as 0/1, 2/3 and so on. Selecting 4 selects item 4 and unselects item 5, and
        // selecting 5 unselects 4. An index with no matching item changes nothing, and for a
        // negative odd index % gives -1, so no partner is cleared.
        switch (itemType)
        {
            case InspectionTable1ItemType.TankArea:
                foreach (var item in _tankArea)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
                    }
                }

                if (index % 2 == 0)
                {
                    foreach (var item in _tankArea)
                    {
                        if (item.itemIndex == index + 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
                    foreach (var item in _tankArea)
                    {
                        if (item.itemIndex == index - 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }

                break;
            case InspectionTable1ItemType.PumpingArea:
                foreach (var item in _pumpingArea)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
                    }
                }

                if (index % 2 == 0)
                {
                    foreach (var item in _pumpingArea)
                    {
                        if (item.itemIndex == index + 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
                    foreach (var item in _pumpingArea)
                    {
                        if (item.itemIndex == index - 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }

                break;

            // DCS uses the same pairing, though its answer key lists only index 0.
            case InspectionTable1ItemType.DCS:
                foreach (var item in _dCS)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
                    }
                }

                if (index % 2 == 0)
                {
                    foreach (var item in _dCS)
                    {
                        if (item.itemIndex == index + 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
                    foreach (var item in _dCS)
                    {
                        if (item.itemIndex == index - 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }

                break;
        }
    }

    [AddListenerEvent]
    private void OnOpenFollow()
    {
        // Enabling the solver lets Follow move the window with the user's view again;
        // OnCloseFollow leaves it where it is.
        _followFollow.enabled = true;
    }

    [AddListenerEvent]
    private void OnCloseFollow()
    {
        _followFollow.enabled = false;
    }

    /// <summary>
    /// Needs Init to have filled Inspection first, because the indexer throws KeyNotFoundException
    /// for a missing group.
    /// </summary>
    [AddListenerEvent]
    public int Score()
    {
        int score = 0;
        foreach (var item in _tankArea)
        {
            if (item.isSelect)
            {
                // Only selected items in the answer list count, 2 points each, and wrong picks
                // cost nothing. Example: if TankArea items 0 and 3 are selected, 0 is listed and 3
                // is not, so the group adds 2.
                if (Inspection[InspectionTable1ItemType.TankArea].Contains(item.itemIndex))
                {
                    score = score + 2;
                }
            }
        }

        foreach (var item in _pumpingArea)
        {
            if (item.isSelect)
            {
                if (Inspection[InspectionTable1ItemType.PumpingArea].Contains(item.itemIndex))
                {
                    score = score + 2;
                }
            }
        }

        foreach (var item in _dCS)
        {
            if (item.isSelect)
            {
                if (Inspection[InspectionTable1ItemType.DCS].Contains(item.itemIndex))
                {
                    score = score + 2;
                }
            }
        }

        return score;
    }
}
