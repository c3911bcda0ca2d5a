/*
 * Runs the login panel. InitView binds every field by name, and Init reads those fields to attach
 * focus, press and release handlers to the login, account-selection and exit buttons. Focus
 * handlers swap each button's selected and unselected images, and press and release play button
 * sounds. A login release checks that both inputs are filled and awaits CloudPlatform.OnLogin. On
 * failure it shows the returned message; on success it awaits CloudPlatform.StartExperiment and
 * then switches to SelectModel. OnViewHide detaches the handlers attached in Init.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Login : BaseWindow
{
    private TMP_InputField _account;
    private TMP_InputField _password;
    private Image _loginNoSelect;
    private Image _loginSelect;
    private Image _accountSelectionNoSelect;
    private Image _accountSelectionSelect;
    private GameObject _login;
    private Interactable _loginInteractable;
    private PressableButtonHoloLens2 _loginPressableButtonHoloLens2;
    private GameObject _accountSelection;
    private Interactable _accountSelectionInteractable;
    private PressableButtonHoloLens2 _accountSelectionPressableButtonHoloLens2;
    private TextMeshProUGUI _errorContent;
    private Image _exitNoSelect;
    private Image _exitSelect;
    private GameObject _exit;
    private Interactable _exitInteractable;
    private PressableButtonHoloLens2 _exitPressableButtonHoloLens2;
    private GameObject _accountTrigger;
    private Interactable _accountTriggerInteractable;
    private GameObject _passwordTrigger;
    private Interactable _passwordTriggerInteractable;
    /// <summary>
    /// True only while OnLoginRelease awaits CloudPlatform.OnLogin. A release arriving during that
    /// wait returns early, so only one login request runs at a time.
    /// </summary>
    private bool waitMessage = false;
    public override void Init()
    {
        // Each call pairs a button's Interactable and PressableButtonHoloLens2 with four handlers,
        // in the order enter, exit, pressed, released. OnViewHide removes these same handlers by
        // name, so a handler added here must also be removed there.
        MRTKButtonListener.AddListener(_loginInteractable,
            _loginPressableButtonHoloLens2,
            OnLoginEnter,
            OnLoginExit,
            OnLoginPressed,
            OnLoginRelease
        );
        MRTKButtonListener.AddListener(
            _accountSelectionInteractable,
            _accountSelectionPressableButtonHoloLens2,
            OnAccountSelectionEnter,
            OnAccountSelectionExit,
            OnAccountSelectionPressed,
            OnAccountSelectionRelease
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
    /// Moves input focus to the account field so typed text lands there. OnPasswordTriggerClick
    /// does the same for the password field.
    /// </summary>
    private void OnAccountTriggerClick()
    {
        _account.Select();
    }

    private void OnPasswordTriggerClick()
    {
        _password.Select();
    }

    /// <summary>
    /// Overwrites both inputs with the supplied pair without checking them. An empty value is
    /// caught only later, by the empty check in OnLoginRelease.
    /// </summary>
    [AddListenerEvent]
    private void SetAccountData(string account, string password)
    {
        _account.text = account;
        _password.text = password;
    }
    /// <summary>
    /// Focus shows the selected image and hides the unselected one, and OnLoginExit reverses the
    /// pair, so one of the two is visible after either call.
    /// </summary>
    private void OnLoginEnter()
    {
        DisPlayObj(true, _loginSelect);
        DisPlayObj(false, _loginNoSelect);
    }

    private void OnLoginExit()
    {
        DisPlayObj(false, _loginSelect);
        DisPlayObj(true, _loginNoSelect);
    }

    private void OnLoginPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    //登录
    private async void OnLoginRelease()
    {
        // Continues only if the button is still touched or still focused. For example, a finger
        // released after sliding off, with gaze elsewhere, gives false and false, and the release
        // is ignored.
        if (!_loginPressableButtonHoloLens2.IsTouching && !_loginInteractable.HasFocus)
        {
            return;
        }

        // Drops this release while an earlier login request is still being awaited.
        if (waitMessage)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The fields are compared only with the empty string, so text made of spaces passes and is
        // sent to the server. An empty field shows the error text and stops before any request is
        // made.
        if (_account.text == "" || _password.text == "")
        {
            DisPlayObj(true, _errorContent);
            _errorContent.text = "账号和密码不能为空";
            return;
        }
        // Clears any earlier error before the request so an old message does not stay visible
        // during the wait.
        DisPlayObj(false, _errorContent);
        waitMessage = true;
        ResultData resultData = await CloudPlatform.OnLogin(_account.text, _password.text);
        waitMessage = false;
        // success arrives as text and is read with bool.Parse, which accepts true or false in any
        // letter case. When it is false, the server's message replaces the error text and the
        // panel stays open.
        if (!bool.Parse(resultData.success))
        {
            DisPlayObj(true, _errorContent);
            _errorContent.text = resultData.message;
            return;
        }
        // The experiment start is awaited first, so the view type is set and the panel changes
        // only after that call completes.
        await CloudPlatform.StartExperiment();
        //设置界面显示
        RuntimeDataFrameComponent.Instance.showViewType = RuntimeDataFrameComponent.ShowViewType.SelectModel;
        //隐藏自己
        HideThisView();
        //显示下一个界面
        ShowView(typeof(SelectModel));
    }

    private void OnAccountSelectionEnter()
    {
        DisPlayObj(true, _accountSelectionSelect);
        DisPlayObj(false, _accountSelectionNoSelect);
    }

    private void OnAccountSelectionExit()
    {
        DisPlayObj(false, _accountSelectionSelect);
        DisPlayObj(true, _accountSelectionNoSelect);
    }

    private void OnAccountSelectionPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    //账号选择
    private void OnAccountSelectionRelease()
    {
        // Uses the same touch-or-focus guard as the login release. No server call is made; the
        // panel simply swaps to AccountSelect.
        if (!_accountSelectionPressableButtonHoloLens2.IsTouching && !_accountSelectionInteractable.HasFocus)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        //隐藏自己
        HideThisView();
        //显示下一个界面
        ShowView(typeof(AccountSelect));
    }
    private void OnExitEnter()
    {
        // While GetViewState reports ExitSure, the exit images are left unchanged, and
        // OnExitRelease returns early, so ShowView(ExitSure) is not called again.
        if (GetViewState(typeof(ExitSure)))
        {
            return;
        }
        DisPlayObj(true, _exitSelect);
        DisPlayObj(false, _exitNoSelect);
    }

    private void OnExitExit()
    {
        if (GetViewState(typeof(ExitSure)))
        {
            return;
        }
        DisPlayObj(false, _exitSelect);
        DisPlayObj(true, _exitNoSelect);
    }

    private void OnExitPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    //退出
    private void OnExitRelease()
    {
        if (GetViewState(typeof(ExitSure)))
        {
            return;
        }
        if (!_exitPressableButtonHoloLens2.IsTouching && !_exitInteractable.HasFocus)
        {
            return;
        }
        // This panel is not hidden here; only ExitSure is shown.
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        //显示退出界面
        ShowView(typeof(ExitSure));
    }
    protected override void InitView()
    {
        this.BindUi(ref _account,"Account");
        this.BindUi(ref _password,"Password");
        this.BindUi(ref _loginNoSelect,"LoginNoSelect");
        this.BindUi(ref _loginSelect,"LoginSelect");
        this.BindUi(ref _accountSelectionNoSelect,"AccountSelectionNoSelect");
        this.BindUi(ref _accountSelectionSelect,"AccountSelectionSelect");
        // Login, AccountSelection, Exit and the two trigger names are each bound to several fields
        // of different types, so a GameObject and its components come from one name.
        BindUi(ref _login,"Login");
        this.BindUi(ref _loginInteractable,"Login");
        this.BindUi(ref _loginPressableButtonHoloLens2,"Login");
        BindUi(ref _accountSelection,"AccountSelection");
        this.BindUi(ref _accountSelectionInteractable,"AccountSelection");
        this.BindUi(ref _accountSelectionPressableButtonHoloLens2,"AccountSelection");
        this.BindUi(ref _errorContent,"ErrorContent");
        this.BindUi(ref _exitNoSelect,"ExitNoSelect");
        this.BindUi(ref _exitSelect,"ExitSelect");
        BindUi(ref _exit,"Exit");
        this.BindUi(ref _exitInteractable,"Exit");
        this.BindUi(ref _exitPressableButtonHoloLens2,"Exit");
        BindUi(ref _accountTrigger,"AccountTrigger");
        this.BindUi(ref _accountTriggerInteractable,"AccountTrigger");
        BindUi(ref _passwordTrigger,"PasswordTrigger");
        this.BindUi(ref _passwordTriggerInteractable,"PasswordTrigger");
    }

    protected override void InitListener()
    {
    }

    public override void OnViewHide()
    {
        // base.OnViewHide runs first, then each handler from Init is detached. The casts expect
        // event 0 of each Interactable to hold a focus receiver and event 1 a press receiver; any
        // other setup throws InvalidCastException.
        base.OnViewHide();
        ((InteractableOnFocusReceiver)_loginInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnLoginEnter);
        ((InteractableOnFocusReceiver)_loginInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnLoginExit);
        ((InteractableOnPressReceiver)_loginInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnLoginPressed);
        ((InteractableOnPressReceiver)_loginInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnLoginRelease);
        _loginPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnLoginPressed);
        _loginPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnLoginRelease);
        ((InteractableOnFocusReceiver)_accountSelectionInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnAccountSelectionEnter);
        ((InteractableOnFocusReceiver)_accountSelectionInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnAccountSelectionExit);
        ((InteractableOnPressReceiver)_accountSelectionInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnAccountSelectionPressed);
        ((InteractableOnPressReceiver)_accountSelectionInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnAccountSelectionRelease);
        _accountSelectionPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnAccountSelectionPressed);
        _accountSelectionPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnAccountSelectionRelease);
        ((InteractableOnFocusReceiver)_exitInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnExitEnter);
        ((InteractableOnFocusReceiver)_exitInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnExitExit);
        ((InteractableOnPressReceiver)_exitInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnExitPressed);
        ((InteractableOnPressReceiver)_exitInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnExitRelease);
        _exitPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnExitPressed);
        _exitPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnExitRelease);
    }
}
