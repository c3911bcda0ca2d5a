/*
 * Hand menu of the meter failure exercise, with a return button and a button that shows or hides
 * the EnvMove view. The fine-tuning button stays hidden until FirstScan, which also sets
 * isScanning and so changes what Return does. Before a scan, Return goes straight back to scene
 * selection. After a scan, practice mode also leaves at once. Assessment mode first starts the
 * score upload, ignores presses while it runs and leaves only once the upload is over.
 * MoveToHandMenuCanvas is reached through ListenerFrameComponent and reparents the menu under the
 * HandMenuCanvas entity.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class MeterFailureIncidentHandMenu : BaseWindow, IQRCode
{
    #region Module

    private Image _returnUnSelect;
    
    private Image _returnSelect;

    private Microsoft.MixedReality.Toolkit.UI.Interactable _returnInteractable;
    
    private Microsoft.MixedReality.Toolkit.UI.PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    
    private Image _deviceFineTuningUnSelect;
    
    private Image _deviceFineTuningSelect;

    private GameObject _deviceFineTuning;

    private Microsoft.MixedReality.Toolkit.UI.Interactable _deviceFineTuningInteractable;
    
    private Microsoft.MixedReality.Toolkit.UI.PressableButtonHoloLens2 _deviceFineTuningPressableButtonHoloLens2;

    #endregion
    
    /// <summary>
    /// False until the first QR scan. It decides whether Return may leave directly or must first go
    /// through the assessment upload.
    /// </summary>
    [SerializeField] private bool isScanning;
    
    public override void Init()
    {
        //返回按钮（直接跳转到场景选择场景）
        MRTKButtonListener.AddListener(_returnInteractable,_returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        //校正按钮（跳转到移动显示/隐藏）
        MRTKButtonListener.AddListener(_deviceFineTuningInteractable,_deviceFineTuningPressableButtonHoloLens2, OnDeviceFineTuningEnter, OnDeviceFineTuningExit, OnDeviceFineTuningPressed, OnDeviceFineTuningRelease);
        
        // Only the unselected image and the button object are hidden here; FirstScan shows both
        // again.
        DisPlayObj(false, _deviceFineTuningUnSelect.gameObject,_deviceFineTuning);
    }

   #region Event
   
   /// <summary>
   /// 矫正按钮-鼠标进入时触发Event
   /// </summary>
   private void OnDeviceFineTuningEnter()
   {
      DisPlayObj(true,_deviceFineTuningSelect);
      DisPlayObj(false,_deviceFineTuningUnSelect);
   }
   /// <summary>
   /// 矫正按钮-鼠标退出时触发Event
   /// </summary>
   private void OnDeviceFineTuningExit()
   {
      DisPlayObj(false,_deviceFineTuningSelect);
      DisPlayObj(true,_deviceFineTuningUnSelect);
   }
   /// <summary>
   /// 矫正按钮-鼠标按下时触发Event
   /// </summary>
   private void OnDeviceFineTuningPressed()
   {
      ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
   }
   /// <summary>
   /// 矫正按钮-鼠标抬起时触发Event
   /// </summary>
   private async void OnDeviceFineTuningRelease()
   {
      // A release is ignored when the button has no focus and is not touched, as with the return
      // button.
      if (!_deviceFineTuningInteractable.HasFocus && !_deviceFineTuningPressableButtonHoloLens2.IsTouching)
      {
         return;
      }
      ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
      await UniTask.Delay(TimeSpan.FromMilliseconds(245));
      // Each valid release flips the EnvMove view: shown becomes hidden and hidden becomes shown.
      if (GetViewState(typeof(EnvMove)))
      {
         HideView(typeof(EnvMove));
      }
      else
      {
         ShowView(typeof(EnvMove));
      }
   }

   #endregion
   
   #region AddListenerEvent
    
   /// <summary>
   /// 将当前视图移动到HandMenuCanvas下
   /// </summary>
   [AddListenerEvent]
   private void MoveToHandMenuCanvas()
   {
       // SetParent keeps the world pose by default, so the three resets below are what snap the
       // menu onto the canvas origin with no offset, rotation or scaling of its own.
       transform.SetParent(GetEntity("HandMenuCanvas").transform);
       transform.localPosition = new Vector3(0, 0, 0);
       transform.localRotation = Quaternion.identity;
       transform.localScale = new Vector3(1, 1, 1);
   }
   #endregion
   
   #region InitView

   protected override void InitView()
   {
      BindUi(ref _returnUnSelect, "ReturnUnSelect");
      BindUi(ref _returnSelect, "ReturnSelect");
      BindUi(ref _returnInteractable, "Return");
      BindUi(ref _returnPressableButtonHoloLens2, "Return");
      
      BindUi(ref _deviceFineTuningUnSelect, "DeviceFineTuningUnSelect");
      BindUi(ref _deviceFineTuningSelect, "DeviceFineTuningSelect");
      BindUi(ref _deviceFineTuning, "DeviceFineTuning");
      BindUi(ref _deviceFineTuningInteractable, "DeviceFineTuning");
      BindUi(ref _deviceFineTuningPressableButtonHoloLens2, "DeviceFineTuning");
   }

   protected override void InitListener()
   {
      
   }
   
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
   private async void OnReturnRelease()
   {
      // A release is ignored when the button has neither pointer focus nor touch.
      if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
      {
         return;
      }
      ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
      // The 245 ms pause falls between the unpress sound and whatever the branches below do.
      await UniTask.Delay(TimeSpan.FromMilliseconds(245));

      // Before any scan there is no assessment to submit, so Return only leaves the scene.
      if (!isScanning)
      {
         // If the loading view is already showing, an earlier press has started leaving, and this
         // press does nothing.
         if (GetViewState(typeof(SceneAssetBundleLoad)))
         {
            return;
         }
         HideAllView();
         DisplayEntity(false,"Env");
         ShowView(typeof(SceneAssetBundleLoad));
         SceneLoad("SelectModel",LoadSceneMode.Single);
      }
      else
      {
         // After a scan the operation mode decides the outcome; any mode other than the two
         // handled ones throws.
         switch (RuntimeDataFrameComponent.Instance.operationModel)
         {
            case RuntimeDataFrameComponent.OperationModel.PracticeMode:
               HideAllView();
               DisplayEntity(false,"Env");
               ShowView(typeof(SceneAssetBundleLoad));
               SceneLoad("SelectModel",LoadSceneMode.Single);
               break;
            case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
               // The first press starts the upload instead of leaving, and presses during the
               // upload match neither branch and do nothing. Once GetIsSubmitOver is true, a press
               // leaves for scene selection.
               if (!ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmiting() && !ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmitOver())
               {
                  
                  ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.OnSubmit();
               }
               else if (!ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmiting() && ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmitOver())
               {
                  HideAllView();
                  DisplayEntity(false,"Env");
                  ShowView(typeof(SceneAssetBundleLoad));
                  SceneLoad("SelectModel",LoadSceneMode.Single);
               }
               break;
            default:
               throw new ArgumentOutOfRangeException();
         }
      }
   }

   #endregion
   public void FirstScan(string scanContent)
   {
      isScanning = true;
      
      // Shows the fine-tuning button and its unselected image, which Init hid, once a code has
      // been scanned.
      DisPlayObj(true, _deviceFineTuningUnSelect.gameObject,_deviceFineTuning.gameObject);
   }

   public void UpdateScan(string scanContent)
   {
     
   }

   public void IsRecogniszeSucceed(bool isRecogniszeSucceed)
   {
      
   }

   public void QRContent(string QRContent)
   {
     
   }
}
