/*
 * Final view of the meter-failure drill, and what it does depends on the operation mode. In
 * practice mode it sets a message, plays a clip and arms the return button. In assessment mode it
 * hides the button and plays the same clip, then waits for the clip's length and hides itself.
 * Unless the submit component reports a submission running or finished, it then stores a score of
 * 5 and starts the upload before arming the button. Releasing the button leaves for the
 * SelectModel scene.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
[ViewGenerateScripts("Assets/Scripts/HotUpdate/UI/GenerateCode", "VallezaFramework", "UI")]
public class MeterFailureIncidentProcessingCompleted : BaseWindow
{
    #region 脚本工具生成的代码

    private TextMeshProUGUI _content;
    private Image _returnUnSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    protected override void InitView()
    {
        BindUi(ref _content, "Content");
        BindUi(ref _returnUnSelect, "ReturnUnSelect");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
    }


    protected override void InitListener()
    {
    }

    #endregion

    public override async void Init()
    {
        // Mode None goes straight to arming the button, with no text or clip; any value not listed
        // throws.
        switch (RuntimeDataFrameComponent.Instance.operationModel)
        {
            case RuntimeDataFrameComponent.OperationModel.PracticeMode:
                _content.text = "仪表失灵事故处理完毕，返回主界面";
                AudioFrameComponent.Instance.PlayEffectAudio("考语音播放17");
                goto case RuntimeDataFrameComponent.OperationModel.None;
            case RuntimeDataFrameComponent.OperationModel.AssessmentMode:
                // The return button's select image, unselect image and interactable object are all
                // hidden, so the button stays out of sight while the clip plays and the score
                // uploads.
                DisPlayObj(false, _returnUnSelect.gameObject, _returnSelect.gameObject, _returnInteractable.gameObject);
                AudioFrameComponent.Instance.PlayEffectAudio("考语音播放17");
                _content.text = "仪表失灵事故处理完毕，上传处理数据";
                await UniTask.Delay(TimeSpan.FromSeconds(AudioFrameComponent.Instance
                        .GetEffectAudioLength("考语音播放17")));
                HideThisView();
                    // Checking both flags stops a repeat of this path from submitting twice:
                    // isSubmiting stays true through failed retries, and istSubmitOver becomes
                    // true after success.
                    if(ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmiting()||ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmitOver())
                        goto case RuntimeDataFrameComponent.OperationModel.None;
                ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.SetScore(5f);
                // The submit is started and not awaited, so the button is armed at once while the
                // upload goes on.
                ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.OnSubmit();
                goto case RuntimeDataFrameComponent.OperationModel.None;
            default:
                throw new ArgumentOutOfRangeException();
            case RuntimeDataFrameComponent.OperationModel.None:
                MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2,
                    OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnReleased);
                break;
        }
    }


    #region 按钮监听 方法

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
        // A release made after the pointer has left the button and the finger is no longer
        // touching it is ignored.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The unpress sound gets 245 ms before the view and the Env entity go away and SelectModel
        // replaces every loaded scene.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        DisplayEntity(false, "Env");
        ShowView(typeof(SceneAssetBundleLoad));
        SceneLoad("SelectModel", LoadSceneMode.Single);
    }

    #endregion
}
