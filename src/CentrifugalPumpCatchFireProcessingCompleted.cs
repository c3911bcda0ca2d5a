/*
 * Shows the end-of-incident panel once the pump fire has been handled, and its behaviour depends
 * on the operation mode read in Init. In practice and no-mode runs the return button is wired at
 * once. In assessment mode the panel states that handling is complete and hides the return button.
 * It then waits for the announcement clip to finish, hides all views and starts the score upload
 * unless the upload is already running or done. Releasing return leaves for the SelectModel scene.
 */
using VallezaFramework;
using System;
using Cysharp.Threading.Tasks;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireProcessingCompleted: BaseWindow
{
    #region 生成代码

    private TextMeshProUGUI _electricalMachineryStateContent;
    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    #endregion

    /// <summary>
    /// Init is async void, so the assessment branch carries on after its awaited delay while the
    /// caller has already returned.
    /// </summary>
    public override async void Init()
    {
        switch (RuntimeDataFrameComponent.Instance.operationModel)
        {
            case RuntimeDataFrameComponent.OperationModel.PracticeMode:
                AudioFrameComponent.Instance.PlayEffectAudio("语音播放6");
                MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2,OnReturnEnter,OnReturnExit,OnReturnPressed,OnReturnReleased);
                break;
            case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
                AudioFrameComponent.Instance.PlayEffectAudio("考语音播放20");
                _electricalMachineryStateContent.text = "离心泵着火事故处理完毕，成绩上传";
                DisPlayObj(false,_returnUnSelect.gameObject,_returnSelect.gameObject,_returnInteractable.gameObject);
                // The wait lasts as long as GetEffectAudioLength reports for the same clip name,
                // so HideAllView and the upload follow the end of the announcement.
                await UniTask.Delay(TimeSpan.FromSeconds(AudioFrameComponent.Instance.GetEffectAudioLength("考语音播放20")));
                HideAllView();
                // OnSubmit starts only from the idle state, where neither flag is set. If another
                // path, such as the hand menu's return, has already begun or finished the upload,
                // nothing is resubmitted.
                if (!ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver() && !ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting())
                {
                    ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.OnSubmit();
                }
                MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2,OnReturnEnter,OnReturnExit,OnReturnPressed,OnReturnReleased);
                break;
            case RuntimeDataFrameComponent.OperationModel.None:
                MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2,OnReturnEnter,OnReturnExit,OnReturnPressed,OnReturnReleased);
                break;
            default:
                // Any value outside the three listed modes throws.
                throw new ArgumentOutOfRangeException();
        }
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
    
    private async void OnReturnReleased()
    {
        // Ignores a release once the button has lost focus and is no longer being touched.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // Hides only this window, unlike the hand menu's return, which hides every view. It then
        // hides Env, shows the loading view and loads SelectModel.
        HideThisView();
        DisplayEntity(false,"Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel");
    }
    protected override void InitView()
    {
        // All controls are looked up under the Follow child.
        BindUi(ref _electricalMachineryStateContent,"Follow/ElectricalMachineryStateContent");
        BindUi(ref _returnUnSelect,"Follow/ReturnUnSelect");
        BindUi(ref _returnSelect,"Follow/ReturnSelect");
        BindUi(ref _returnInteractable,"Follow/Return");
        BindUi(ref _returnPressableButtonHoloLens2,"Follow/Return");
    }

    protected override void InitListener()
    {
        
    }
}
