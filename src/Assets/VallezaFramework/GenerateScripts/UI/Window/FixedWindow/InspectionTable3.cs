/*
 * Runs a three-row inspection checklist window with the rows ExtractingVinegar, MedicinalWaterWash
 * and SteamDrying. Each row is a list of InspectionTable3Item cells bound from children under
 * Follow. A cell's release calls OnSelect, which selects that cell and unselects its paired
 * neighbour, so cells behave as two-way choices in pairs (0/1, 2/3 and so on). Score compares the
 * selected cells against the answer key that Init fills into Inspection. The close button hides
 * the window; submit hides it and opens the InspectionTable3SubmitSure confirmation dialog.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class InspectionTable3 : BaseWindow
{
    private Follow _followFollow;
    private List<InspectionTable3Item> _extractingVinegar;
    private List<InspectionTable3Item> _medicinalWaterWash;
    private List<InspectionTable3Item> _steamDrying;

    private Image _closeUnSelect;
    private Image _closeSelect;
    private Interactable _closeInteractable;
    private PressableButtonHoloLens2 _closePressableButtonHoloLens2;

    private Image _submitUnSelect;
    private Image _submitSelect;
    private Interactable _submitInteractable;
    private PressableButtonHoloLens2 _submitPressableButtonHoloLens2;

    /// <summary>
    /// Answer key that maps each row to the item indices that earn points when selected. Init
    /// clears it and then refills it, because Add would throw on a key that is already present if
    /// Init ran twice.
    /// </summary>
    public Dictionary<InspectionTable3ItemType, List<int>> Inspection = new Dictionary<InspectionTable3ItemType, List<int>>();

    public override async void Init()
    {
        Inspection.Clear();
        Inspection.Add(InspectionTable3ItemType.ExtractingVinegar, new List<int>() { 0 });
        Inspection.Add(InspectionTable3ItemType.MedicinalWaterWash, new List<int>() { 0, 2 });
        // Example: the SteamDrying key {0, 2} means selecting items 0 and 2 there earns 4 points,
        // while items 1 and 3 earn nothing.
        Inspection.Add(InspectionTable3ItemType.SteamDrying, new List<int>() { 0, 2 });

        // The item lists are only bound in InitView, so InitView has to run before Init or these
        // loops hit null lists. Each item's Init wires its own button listener.
        foreach (var extraction in _extractingVinegar)
        {
            extraction.Init();
        }
        foreach (var medicinal in _medicinalWaterWash)
        {
            medicinal.Init();
        }
        foreach (var steam in _steamDrying)
        {
            steam.Init();
        }

        // 监听方法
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
    void OnClosePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnCloseReleased()
    {
        // A release is ignored when the button has neither pointer focus nor a touching finger. A
        // press dragged off the button therefore does nothing.
        if (!_closeInteractable.HasFocus && !_closePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Every button release in these windows waits 245 ms after the unpress sound before
        // changing any view.
        await UniTask.Delay(245);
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
    void OnSubmitPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    async void OnSubmitReleased()
    {
        if (!_submitInteractable.HasFocus && !_submitPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        // Submitting does not score anything here; it only swaps to the confirm dialog, whose
        // Cancel shows this window again.
        ShowView(typeof(InspectionTable3SubmitSure));
    }

    /// <summary>
    /// 定义了Ui要怎么加载,帮助ui去给自己的字段赋值(将父级上需要引用的子对象挂载到字段上)
    /// </summary>
    protected override void InitView()
    {
        // Each list is bound first, and then every item gets ViewStartInit and InitData with its
        // position i in the list.
        BindUi(ref _followFollow, "Follow");
        BindUi(ref _extractingVinegar, "Follow/ExtractingVinegar");
        for (int i = 0; i < _extractingVinegar.Count; i++)
        {
            _extractingVinegar[i].ViewStartInit();
            _extractingVinegar[i].InitData(i);
        }
        BindUi(ref _medicinalWaterWash, "Follow/MedicinalWaterWash");
        for (int i = 0; i < _medicinalWaterWash.Count; i++)
        {
            _medicinalWaterWash[i].ViewStartInit();
            _medicinalWaterWash[i].InitData(i);
        }
        BindUi(ref _steamDrying, "Follow/SteamDrying");
        for (int i = 0; i < _steamDrying.Count; i++)
        {
            _steamDrying[i].ViewStartInit();
            _steamDrying[i].InitData(i);
        }
        BindUi(ref _closeUnSelect, "Follow/CloseUnSelect");
        BindUi(ref _closeSelect, "Follow/CloseSelect");
        // The Interactable and the PressableButtonHoloLens2 both come from the same Follow/Close
        // object; the release guard reads one of each.
        BindUi(ref _closeInteractable, "Follow/Close");
        BindUi(ref _closePressableButtonHoloLens2, "Follow/Close");

        BindUi(ref _submitUnSelect, "Follow/SubmitUnSelect");
        BindUi(ref _submitSelect, "Follow/SubmitSelect");
        BindUi(ref _submitInteractable, "Follow/Submit");
        BindUi(ref _submitPressableButtonHoloLens2, "Follow/Submit");
    }

    protected override void InitListener()
    {

    }

    /// <summary>
    /// Selects the items whose itemIndex equals index in the given row and unselects the partner:
    /// an even index pairs with index+1 and an odd index with index-1. Example: index 3 selects
    /// item 3 and unselects item 2; index 2 selects item 2 and unselects item 3. Matching uses
    /// itemIndex rather than list position, so an index with no matching item selects nothing. A
    /// negative odd index gives a remainder of -1 and skips both branches.
    /// </summary>
    [AddListenerEvent]
    private void OnSelect(InspectionTable3ItemType itemType, int index)
    {
        switch (itemType)
        {
            case InspectionTable3ItemType.ExtractingVinegar:
                foreach (var item in _extractingVinegar)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
                    }
                }
                if (index % 2 == 0)
                {
                    foreach (var item in _extractingVinegar)
                    {
                        if (item.itemIndex == index + 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
                    foreach (var item in _extractingVinegar)
                    {
                        if (item.itemIndex == index - 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                break;
            case InspectionTable3ItemType.MedicinalWaterWash:
                foreach (var item in _medicinalWaterWash)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
                    }
                }
                if (index % 2 == 0)
                {
                    foreach (var item in _medicinalWaterWash)
                    {
                        if (item.itemIndex == index + 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
                    foreach (var item in _medicinalWaterWash)
                    {
                        if (item.itemIndex == index - 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                break;
            case InspectionTable3ItemType.SteamDrying:
                foreach (var item in _steamDrying)
                {
                    if (item.itemIndex == index)
                    {
                        item.OnSelect();
                    }
                }
                if (index % 2 == 0)
                {
                    foreach (var item in _steamDrying)
                    {
                        if (item.itemIndex == index + 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                else if (index % 2 == 1)
                {
                    foreach (var item in _steamDrying)
                    {
                        if (item.itemIndex == index - 1)
                        {
                            item.OnUnSelect();
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
    [AddListenerEvent]
    private void OnOpenFollow()
    {
        // Enables the MRTK Follow solver so the panel follows the user; OnCloseFollow disables it,
        // and the panel then stays where it is.
        _followFollow.enabled = true;
    }
    [AddListenerEvent]
    private void OnCloseFollow()
    {
        _followFollow.enabled = false;
    }
    /// <summary>
    /// Adds 2 points for each selected item whose itemIndex is in that row's key. Example: if row
    /// one has item 0 selected, row two items 0 and 3, and row three items 1 and 2, the score is 2
    /// + 2 + 2 = 6. The current key allows up to 10 when all five keyed items exist and are
    /// selected. If Init has not yet filled Inspection, the dictionary lookup throws as soon as a
    /// row holds an item.
    /// </summary>
    [AddListenerEvent]
    public int Score()
    {
        int score = 0;
        foreach (var item in _extractingVinegar)
        {
            if (item.isSelect && Inspection[InspectionTable3ItemType.ExtractingVinegar].Contains(item.itemIndex))
            {
                score += 2;
            }
        }
        foreach (var item in _medicinalWaterWash)
        {
            if (item.isSelect && Inspection[InspectionTable3ItemType.MedicinalWaterWash].Contains(item.itemIndex))
            {
                score += 2;
            }
        }
        foreach (var item in _steamDrying)
        {
            if (item.isSelect && Inspection[InspectionTable3ItemType.SteamDrying].Contains(item.itemIndex))
            {
                score += 2;
            }
        }
        return score;
    }
}
