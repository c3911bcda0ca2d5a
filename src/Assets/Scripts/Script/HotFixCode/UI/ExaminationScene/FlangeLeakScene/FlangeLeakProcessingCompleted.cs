/*
 * Shows the closing panel of the flange leak exercise and leads the user back to scene selection.
 * Init branches on the operation mode. Practice mode only plays a clip. Assessment mode hides the
 * return button, shows a status message and waits for a clip to finish. It then hides every view
 * and starts the score upload through the shared submit component, unless an upload is already
 * running or done. In both modes Init then wires the return button's four MRTK callbacks, and a
 * valid release hides the environment and loads the SelectModel scene.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 修复完成
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class FlangeLeakProcessingCompleted : BaseWindow
{
   #region Module

   private TextMeshProUGUI _electricalMachineryStateContent;
   
   private Image _returnUnSelect;

   private Image _returnSelect;

   private Microsoft.MixedReality.Toolkit.UI.Interactable _returnInteractable;

   private Microsoft.MixedReality.Toolkit.UI.PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

   #endregion
   public override async void Init()
   {
      switch (RuntimeDataFrameComponent.Instance.operationModel)
      {
         case RuntimeDataFrameComponent.OperationModel.PracticeMode:
            AudioFrameComponent.Instance.PlayEffectAudio("语音播放9");
            break;
         case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
            // In assessment mode both return images and the button object are hidden, so this
            // panel offers no way out while the upload runs.
            DisPlayObj(false, _returnUnSelect.gameObject, _returnSelect.gameObject, _returnInteractable.gameObject);
            _electricalMachineryStateContent.text = "法兰泄漏事故处理完毕，成绩上传";
            AudioFrameComponent.Instance.PlayEffectAudio("考语音播放23");
            // Waits for the clip's length in seconds, so the views stay up until the clip has
            // played.
            await UniTask.Delay(TimeSpan.FromSeconds(AudioFrameComponent.Instance.GetEffectAudioLength("考语音播放23")));
            HideAllView();
            // Skips a second upload when another path has already started or finished one; break
            // only leaves the switch, so the listener below is still added.
            if (ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmitOver() ||
                ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.GetIsSubmiting())
            {
               break;
            }
            ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent.OnSubmit();
            break;
         default:
            // Any mode other than the two handled ones throws, and the listener below is then
            // never added.
            throw new ArgumentOutOfRangeException();
      }
      
      // In assessment mode this runs only after the await above, so the button has no callbacks
      // until the clip has ended.
      MRTKButtonListener.AddListener(_returnInteractable,_returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnReleased);
   }
   #region Event
   
   
   
   /// <summary>
   /// 返回主目录-鼠标进入时触发Event
   /// </summary>
   private void OnReturnEnter()
   {
      DisPlayObj(true,_returnSelect);
      DisPlayObj(false,_returnUnSelect);
   }
   /// <summary>
   /// 返回主目录-鼠标退出时触发Event
   /// </summary>
   private void OnReturnExit()
   {
      DisPlayObj(false,_returnSelect);
      DisPlayObj(true,_returnUnSelect);
   }
   /// <summary>
   /// 返回主目录-鼠标按下时触发Event
   /// </summary>
   private void OnReturnPressed()
   {
      ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
   }
   /// <summary>
   /// 返回主目录-鼠标抬起时触发Event
   /// </summary>
   private async void OnReturnReleased()
   {
      // A release counts only while the pointer still focuses the button or a finger still touches
      // it, so letting go after moving off the button does nothing.
      if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
      {
         return;
      }
      ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
      // The 245 ms pause falls between the unpress sound and tearing the view down; the
      // environment root is then hidden and the loading view shown before the scene load starts.
      await UniTask.Delay(TimeSpan.FromMilliseconds(245));
      HideThisView();
      DisplayEntity(false,"Env");
      ShowView(typeof(SceneAssetBundleLoad));
      SceneLoad("SelectModel",LoadSceneMode.Single);
   }

   #endregion
   #region InitView

   protected override void InitView()
   {
      BindUi(ref _electricalMachineryStateContent, "Follow/ElectricalMachineryStateContent");
      BindUi(ref _returnUnSelect, "Follow/ReturnUnSelect");
      BindUi(ref _returnSelect, "Follow/ReturnSelect");
      // The Interactable and the HoloLens 2 pressable button both sit on the same Follow/Return
      // object.
      BindUi(ref _returnInteractable, "Follow/Return");
      BindUi(ref _returnPressableButtonHoloLens2, "Follow/Return");
   }

   protected override void InitListener()
   {
      
   }
   #endregion
}
