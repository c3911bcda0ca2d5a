/*
 * Lists the incident items and routes their events. InitView binds the item list and gives each
 * item its list position, then Init sets up each item and attaches the return button. Items report
 * focus through OnEnter, which highlights one item and clears the rest. They report a release
 * through OnSelect, which maps the index to a scene, shows SceneAssetBundleLoad and loads that
 * scene. The return button goes back to SelectModule.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class SelectIncident : BaseWindow
{
    private List<SelectIncidentItem> _selectIncidentItemList;
    private GameObject _return;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Interactable _returnInteractable;
    private Image _returnUnSelect;
    private Image _returnSelect;
    public override void Init()
    {
        // Needs the list already bound by InitView. With an empty list, only the return button is
        // set up.
        for (int i = 0; i < _selectIncidentItemList.Count; i++)
        {
            _selectIncidentItemList[i].Init();
        }
        MRTKButtonListener.AddListener(
            _returnInteractable,
            _returnPressableButtonHoloLens2,
            OnReturnEnter,
            OnReturnExit,
            OnReturnPressed,
            OnReturnRelease
        );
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
    //返回
    private async void OnReturnRelease()
    {
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Waits 245 ms after the release sound before hiding. Here showViewType is written after
        // the view switch, whereas Login writes it before.
        await UniTask.Delay(245);
        //隐藏自己
        HideThisView();
        //显示下一个界面
        ShowView(typeof(SelectModule));
        RuntimeDataFrameComponent.Instance.showViewType = RuntimeDataFrameComponent.ShowViewType.SelectModule;
    }
    protected override void InitView()
    {
        this.BindUi(ref _selectIncidentItemList,"SelectIncidentItemList");
        // Item i is given index i, so list order decides the scene: positions 0, 1 and 2 map to
        // the three cases in OnSelect.
        for (int i = 0; i < _selectIncidentItemList.Count; i++)
        {
            _selectIncidentItemList[i].ViewStartInit();
            _selectIncidentItemList[i].InitData(i);
        }
        BindUi(ref _return,"Return");
        this.BindUi(ref _returnPressableButtonHoloLens2,"Return");
        this.BindUi(ref _returnInteractable,"Return");
        this.BindUi(ref _returnUnSelect,"ReturnUnSelect");
        this.BindUi(ref _returnSelect,"ReturnSelect");
    }

    protected override void InitListener()
    {
    }

    [AddListenerEvent]
    private void OnEnter(int index)
    {
        // Only one item stays highlighted. With index 1 and three items, item 1 gets OnSelect and
        // items 0 and 2 get OnUnSelect.
        foreach (var item in _selectIncidentItemList)
        {
            if (item.itemIndex == index)
            {
                item.OnSelect();
            }
            else
            {
                item.OnUnSelect();
            }
        }
    }
    [AddListenerEvent]
    private void OnSelect(int index)
    {
        // Indices outside 0 to 2 fall to default and do nothing, so a fourth item would highlight
        // on focus but load no scene.
        switch (index)
        {
            case 0:
                //隐藏自己
                HideThisView();
                //显示下一个界面
                ShowView(typeof(SceneAssetBundleLoad));
                //加载流程场景
                SceneLoad("MeterFailureIncident");
                break;
            case 1:
                //隐藏自己
                HideThisView();
                //显示下一个界面
                ShowView(typeof(SceneAssetBundleLoad));
                //加载流程场景
                SceneLoad("CentrifugalPumpCatchFire");
                break;
            case 2:
                //隐藏自己
                HideThisView();
                //显示下一个界面
                ShowView(typeof(SceneAssetBundleLoad));
                //加载流程场景
                SceneLoad("FlangeLeak");
                break;
            default:
                break;
        }
    }
}
