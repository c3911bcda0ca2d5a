/*
 * One entry in the account list: it shows a name, keeps an account and password, and switches
 * between Select and UnSelect images. A click plays the press sound and reports the entry's
 * itemIndex and credentials to the account list's OnSelect. That method then calls OnSelect or
 * OnUnSelect on every entry. The list also calls Hide and Show to page entries in and out.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class AccountSelectItem : ChildBaseWindow
{
    //*代码生成复制开始处
    Image _unSelect;
    Image _select;
    TextMeshProUGUI _content;
    GameObject _action;
    Interactable _actionInteractable;
    //*代码生成复制结束处
    public string account;
    public string password;
    public override void Init()
    {
       
    }

    void OnAction()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
        ListenerFrameComponent.Instance.accountSelect.OnSelect(itemIndex, account, password);
    }
    //*代码生成复制开始处
    protected override void InitView()
    {
        this.BindUi(ref _unSelect,"UnSelect");
        this.BindUi(ref _select,"Select");
        this.BindUi(ref _content,"Content");
        this.BindUi(ref _action,"Action");
        this.BindUi(ref _actionInteractable,"Action");
    }
    //*代码生成复制结束处

    protected override void InitListener()
    {
        _actionInteractable.OnClick.AddListener(OnAction);
    }

    /// <summary>
    /// Keeps the credentials that OnAction reports and puts the name on the label.
    /// </summary>
    public void InitData(string account, string password, string name)
    {
        this.account = account;
        this.password = password;
        _content.text = name;
    }

 

    public override void OnSelect()
    {
        base.OnSelect();
        DisPlayObj(true,_select);
        DisPlayObj(false,_unSelect);
    }

    public override void OnUnSelect()
    {
        base.OnUnSelect();
        DisPlayObj(false,_select);
        DisPlayObj(true,_unSelect);
    }

    /// <summary>
    /// Turns off the whole entry, so it takes no input while its page is hidden.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
