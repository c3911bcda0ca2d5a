/*
 * The module selection window. InitView binds its item list and the return button, and gives each
 * item its list index. Init then registers every item's listeners and the return button's. Items
 * report hover and release back through OnEnter and OnSelect. OnEnter keeps exactly one item
 * highlighted. OnSelect hides this view, then either shows the incident list or shows a loading
 * view and loads the scene for that module. Return sets the runtime state to SelectModel and
 * switches views.
 */
using System;
using System.Collections.Generic;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class SelectModule : BaseWindow
{
    /// <summary>
    /// Filled by InitView and indexed by position; Init depends on InitView having bound it.
    /// </summary>
    private List<SelectModuleItem> _selectModuleItemList;
    
    
    
    private Image _returnUnSelect; 
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    /// <summary>
    /// 页面初始化
    /// </summary>
    public override void Init()
    {
        foreach (var item in _selectModuleItemList)
        {
            item.Init();  
        }
        
        // Registers all four return callbacks, replacing any earlier ones.
        MRTKButtonListener.AddListener(_returnInteractable,_returnPressableButtonHoloLens2,OnReturnEnter,OnReturnExit,OnReturnPressed,OnReturnRelease);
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
        //播放按钮按下音效
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Runs on release even when the pointer has moved off, so the guard below ignores a release
    /// that is neither focused nor touching.
    /// </summary>
    private async void OnReturnRelease()
    {
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching) { return; }
//播放
         ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The view switch happens 245 ms after the release sound starts.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245), ignoreTimeScale: false);
     
        // Stores the next view in the runtime data, so ShowSelectViewSceneComponent opens
        // SelectModel the next time it starts.
        RuntimeDataFrameComponent.Instance.operationModel = RuntimeDataFrameComponent.OperationModel.None;
        RuntimeDataFrameComponent.Instance.showViewType = RuntimeDataFrameComponent.ShowViewType.SelectModel;
        
        HideThisView();
        
        ShowView(typeof(SelectModel));
    }
    
    /// <summary>
    /// 页面视图初始化
    /// </summary>
    protected override void InitView()
     {
         BindUi(ref _selectModuleItemList, "SelectModuleItemList");

         // The index passed to InitData becomes the item's itemIndex, which OnEnter and OnSelect
         // match against.
         for (int i = 0; i < _selectModuleItemList.Count; i++)
         {
             var item = _selectModuleItemList[i];
             item.ViewStartInit();
             item.InitData(i);
         } 
         BindUi(ref _returnUnSelect,"ReturnUnSelect");
         BindUi(ref _returnSelect,"ReturnSelect"); 
         BindUi(ref _returnInteractable,"Return");
         // The Interactable and the pressable button are both bound from the object named Return.
         BindUi(ref _returnPressableButtonHoloLens2, "Return");
     }

    /// <summary>
    /// 页面监听初始化
    /// </summary>
     protected override void InitListener()
     {
  
     }

     [AddListenerEvent]
     private void OnSelect(int index)
     {
         // Index 0 opens the incident list; 1 to 4 show the loading view and load scene
         // Module(index+1), so index 2 loads Module3. Any other index does nothing.
         switch (index)
         {
             case 0://进入仿真演示

                 HideThisView();
                 
                 ShowView(typeof(SelectIncident));
                 
                 // Recorded so ShowSelectViewSceneComponent reopens SelectIncident next time.
                 RuntimeDataFrameComponent.Instance.showViewType = RuntimeDataFrameComponent.ShowViewType.SelectIncident;
                 break;
             case 1://训练实验
                 
                 HideThisView();
                 
                 ShowView(typeof(SceneAssetBundleLoad)); 
                 
                 SceneLoad("Module2");
                 
                 break;
             case 2://拓展阅读
                 
                 HideThisView();
                 
                 ShowView(typeof(SceneAssetBundleLoad)); 
                 
                 SceneLoad("Module3");
                 
                 break;
             case 3://案例探索
                 
                 HideThisView();
                 
                 ShowView(typeof(SceneAssetBundleLoad)); 
                 
                 SceneLoad("Module4");
                 
                 break;
             case 4:
                 
                 HideThisView();
              
                 ShowView(typeof(SceneAssetBundleLoad)); 
                 
                 SceneLoad("Module5");
                  
                 break;
         }    
     }
 
     /// <summary>
     /// 选中对应项，其余取消选中
     /// </summary>
     /// <param name="index"></param>
     [AddListenerEvent]
     private void OnEnter(int index)
     {
 
         // Highlights the item whose itemIndex matches and unhighlights all the rest; if none
         // matches, every item ends unselected.
         foreach (var item in _selectModuleItemList)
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
}
