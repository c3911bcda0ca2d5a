/*
 * Offers practice mode, assessment mode and exit. Init attaches enter, exit, pressed and released
 * handlers to three buttons, and their focus handlers swap each button's selected and unselected
 * images. Practice and assessment both wait 245 ms, hide this window and show SelectModule. They
 * then record the chosen OperationModel and showViewType on RuntimeDataFrameComponent, and differ
 * only in the mode they write. Exit opens ExitSure without hiding this window.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class SelectModel : BaseWindow
{
    /// <summary>
    /// Each button has an unselected and a selected image toggled on focus. It also has the
    /// Interactable and PressableButtonHoloLens2 that feed MRTKButtonListener.
    /// </summary>
    private Image _practiceModeUnSelect;
    private Image _practiceModeSelect;
    private Interactable _practiceModeInteractable;
    private PressableButtonHoloLens2 _practiceModePressableButtonHoloLens2;
    private Image _assessmentModeUnSelect;
    private Image _assessmentModeSelect;
    private Interactable _assessmentModeInteractable;
    private PressableButtonHoloLens2 _assessmentModePressableButtonHoloLens2;
    private Image _exitUnSelect;
    private Image _exitSelect;
    private Interactable _exitInteractable;
    private PressableButtonHoloLens2 _exitPressableButtonHoloLens2;
    public override void Init()
    {
        MRTKButtonListener.AddListener(
            _practiceModeInteractable,
            _practiceModePressableButtonHoloLens2,
            OnPracticeModeEnter,
            OnPracticeModeExit,
            OnPracticeModePressed,
            OnPracticeModeRelease
        );
        MRTKButtonListener.AddListener(
            _assessmentModeInteractable,
            _assessmentModePressableButtonHoloLens2,
            OnAssessmentModeEnter,
            OnAssessmentModeExit,
            OnAssessmentModePressed,
            OnAssessmentModeRelease
        );
        MRTKButtonListener.AddListener(
            _exitInteractable,
            _exitPressableButtonHoloLens2,
            OnExitEnter,
            OnExitExit,
            OnExitPressed,
            OnExitRelease
        );
    }

    /// <summary>
    /// These handlers have no ExitSure check, so the exit images follow focus even while ExitSure
    /// is shown.
    /// </summary>
    private void OnExitEnter()
    {
        DisPlayObj(true, _exitSelect);
        DisPlayObj(false, _exitUnSelect);
    }

    private void OnExitExit()
    {
        DisPlayObj(false, _exitSelect);
        DisPlayObj(true, _exitUnSelect);
    }

    private void OnExitPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    //退出
    private async void OnExitRelease()
    {
        // Proceeds if the button has focus or is still touched. With neither, as when the hand
        // slides off and gaze moves away, the release is ignored.
        if (!_exitInteractable.HasFocus && !_exitPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        //显示退出界面
        ShowView(typeof(ExitSure));
    }

    private void OnPracticeModeEnter()
    {
        DisPlayObj(true, _practiceModeSelect);
        DisPlayObj(false, _practiceModeUnSelect);
    }

    private void OnPracticeModeExit()
    {
        DisPlayObj(false, _practiceModeSelect);
        DisPlayObj(true, _practiceModeUnSelect);
    }

    private void OnPracticeModePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    private async void OnPracticeModeRelease()
    {
        if (!_practiceModeInteractable.HasFocus && !_practiceModePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // There is no busy flag like Login's waitMessage, so each release that passes the guard
        // runs its own 245 ms wait and switch.
        await UniTask.Delay(245);
        //隐藏自己
        HideThisView();
        //显示下一个界面
        ShowView(typeof(SelectModule));
        // The mode is written only after ShowView returns, so code run during that call still sees
        // the previous operationModel.
        RuntimeDataFrameComponent.Instance.operationModel = RuntimeDataFrameComponent.OperationModel.PracticeMode;
        RuntimeDataFrameComponent.Instance.showViewType = RuntimeDataFrameComponent.ShowViewType.SelectModule;
    }

    private void OnAssessmentModeEnter()
    {
        DisPlayObj(true, _assessmentModeSelect);
        DisPlayObj(false, _assessmentModeUnSelect);
    }

    private void OnAssessmentModeExit()
    {
        DisPlayObj(false, _assessmentModeSelect);
        DisPlayObj(true, _assessmentModeUnSelect);
    }

    private void OnAssessmentModePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    private async void OnAssessmentModeRelease()
    {
        if (!_assessmentModeInteractable.HasFocus && !_assessmentModePressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        //隐藏自己
        HideThisView();
        //显示下一个界面
        ShowView(typeof(SelectModule));
        // Same as the practice path except for the OperationModel value written here.
        RuntimeDataFrameComponent.Instance.operationModel = RuntimeDataFrameComponent.OperationModel.AssessmentMode;
        RuntimeDataFrameComponent.Instance.showViewType = RuntimeDataFrameComponent.ShowViewType.SelectModule;
    }

    protected override void InitView()
    {
        // Each button's Interactable and PressableButtonHoloLens2 share one name. Unlike Login, no
        // GameObject fields are bound here.
        this.BindUi(ref _practiceModeUnSelect,"PracticeModeUnSelect");
        this.BindUi(ref _practiceModeSelect,"PracticeModeSelect");
        this.BindUi(ref _practiceModeInteractable,"PracticeMode");
        this.BindUi(ref _practiceModePressableButtonHoloLens2,"PracticeMode");
        this.BindUi(ref _assessmentModeUnSelect,"AssessmentModeUnSelect");
        this.BindUi(ref _assessmentModeSelect,"AssessmentModeSelect");
        this.BindUi(ref _assessmentModeInteractable,"AssessmentMode");
        this.BindUi(ref _assessmentModePressableButtonHoloLens2,"AssessmentMode");
        this.BindUi(ref _exitUnSelect,"ExitUnSelect");
        this.BindUi(ref _exitSelect,"ExitSelect");
        this.BindUi(ref _exitInteractable,"Exit");
        this.BindUi(ref _exitPressableButtonHoloLens2,"Exit");
    }

    protected override void InitListener()
    {
    }
}
