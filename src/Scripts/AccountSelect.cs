/*
 * Shows a paged list of saved accounts and hands the chosen one to the login view.
 * AddAccountSelectItem creates one item per account and files it under page itemIndex / 40.
 * ShowGroup then shows only that page's items and decides which paging buttons appear. A click on
 * an item reaches OnSelect, which highlights that item, clears the rest and keeps its account and
 * password. Releasing Sure or Return waits 245 ms, hides this view, opens Login and passes those
 * two values on.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class AccountSelect : BaseWindow
{
    /// <summary>
    /// Every item created, across all pages, in creation order; OnSelect walks this list to find
    /// the one that matches an index.
    /// </summary>
    private List<AccountSelectItem> _accountSelectItems = new List<AccountSelectItem>();
    /// <summary>
    /// Maps a page number to the items on that page. AddAccountSelectItem fills it with keys
    /// itemIndex / 40, and ShowGroup reads it to decide what to show.
    /// </summary>
    public Dictionary<int, List<AccountSelectItem>> accountSelectItemGroup = new Dictionary<int, List<AccountSelectItem>>();
    //*代码生成复制开始处
    GameObject _content;
    Image _sureNoSelect;
    Image _sureSelect;
    GameObject _sure;
    Interactable _sureInteractable;
    PressableButtonHoloLens2 _surePressableButtonHoloLens2;
    Image _topPageNoSelect;
    Image _topPageSelect;
    Image _downPageNoSelect;
    Image _downPageSelect;
    GameObject _topPage;
    Interactable _topPageInteractable;
    PressableButtonHoloLens2 _topPagePressableButtonHoloLens2;
    GameObject _downPage;
    Interactable _downPageInteractable;
    PressableButtonHoloLens2 _downPagePressableButtonHoloLens2;
    Image _returnNoSelect;
    Image _returnSelect;
    GameObject _return;
    Interactable _returnInteractable;
    PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    //*代码生成复制结束处

    [SerializeField] private GameObject AccountSelectItemPre;

    /// <summary>
    /// Credentials of the last item chosen through OnSelect, which Sure and Return hand to the
    /// login view; if no item was chosen they keep their earlier or serialized values.
    /// </summary>
    public string account;
    public string password;
    /// <summary>
    /// The page shown now. The top and down page buttons call ShowGroup with this value minus or
    /// plus one, and ShowGroup may clamp it.
    /// </summary>
    public int currentPageIndex;

    /// <summary>
    /// Registers the handlers for the four buttons, then lays out the page stored in
    /// currentPageIndex, so items added before this call are split into shown and hidden.
    /// </summary>
    public override void Init()
    {
        MRTKButtonListener.AddListener(_sureInteractable, _surePressableButtonHoloLens2, OnSureEnter, OnSureExit, OnSurePressed, OnSureRelease);
        MRTKButtonListener.AddListener(_topPageInteractable, _topPagePressableButtonHoloLens2, OnTopPageEnter, OnTopPageExit, OnTopPagePressed, OnTopPageRelease);
        MRTKButtonListener.AddListener(_downPageInteractable, _downPagePressableButtonHoloLens2, OnDownPageEnter, OnDownPageExit, OnDownPagePressed, OnDownPageRelease);
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        ShowGroup(currentPageIndex);
    }

    /// <summary>
    /// When focus enters, the highlighted image is shown and the plain one hidden; OnTopPageExit
    /// reverses this. The other buttons follow the same pattern.
    /// </summary>
    void OnTopPageEnter()
    {
        DisPlayObj(true, _topPageSelect);
        DisPlayObj(false, _topPageNoSelect);
    }

    void OnTopPageExit()
    {
        DisPlayObj(false, _topPageSelect);
        DisPlayObj(true, _topPageNoSelect);
    }

    /// <summary>
    /// Pressing only plays a sound; paging waits for the release.
    /// </summary>
    void OnTopPagePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnTopPageRelease()
    {
        // Goes on only when a finger still touches the button or it still has focus, so a release
        // that ends away from the button does nothing.
        if (!_topPagePressableButtonHoloLens2.IsTouching && !_topPageInteractable.HasFocus)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Steps back one page; on the first page ShowGroup has already hidden this button.
        ShowGroup(currentPageIndex - 1);
    }

    void OnDownPageEnter()
    {
        DisPlayObj(true, _downPageSelect);
        DisPlayObj(false, _downPageNoSelect);
    }

    void OnDownPageExit()
    {
        DisPlayObj(false, _downPageSelect);
        DisPlayObj(true, _downPageNoSelect);
    }

    void OnDownPagePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnDownPageRelease()
    {
        if (!_downPagePressableButtonHoloLens2.IsTouching && !_downPageInteractable.HasFocus)
        {
            return;
        }

        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Steps forward one page; past the last page ShowGroup clamps the index and leaves the
        // view unchanged.
        ShowGroup(currentPageIndex + 1);
    }

    void OnReturnEnter()
    {
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnNoSelect);
    }

    void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnNoSelect);
    }

    void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        if (!_returnPressableButtonHoloLens2.IsTouching && !_returnInteractable.HasFocus)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        ShowView(typeof(Login));
        // Fills the login form with the credentials stored by OnSelect, after the Login view has
        // been shown.
        ListenerFrameComponent.Instance.login.SetAccountData(account,password);
    }

    void OnSureEnter()
    {
        DisPlayObj(true, _sureSelect);
        DisPlayObj(false, _sureNoSelect);
    }

    void OnSureExit()
    {
        DisPlayObj(false, _sureSelect);
        DisPlayObj(true, _sureNoSelect);
    }

    void OnSurePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Follows the same steps as OnReturnRelease: the guard, the sound, the 245 ms wait, then Login
    /// with the chosen account.
    /// </summary>
    private async void OnSureRelease()
    {
        if (!_surePressableButtonHoloLens2.IsTouching && !_sureInteractable.HasFocus)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(245);
        HideThisView();
        ShowView(typeof(Login));
        ListenerFrameComponent.Instance.login.SetAccountData(account,password);
    }

    /// <summary>
    /// Builds one list entry and files it by page, 40 items per page. Example: itemIndex 85 gives
    /// key 85 / 40 = 2, so the item lands on the third page with indexes 80 to 119.
    /// </summary>
    [AddListenerEvent]
    void AddAccountSelectItem(int itemIndex, string account, string password, string name)
    {
        int key = itemIndex / 40;
        if (!accountSelectItemGroup.ContainsKey(key))
        {
            accountSelectItemGroup.Add(key, new List<AccountSelectItem>());
        }
        // The prefab must carry an AccountSelectItem component; without one, GetComponent yields
        // null and the next line throws.
        AccountSelectItem accountSelectItem = Instantiate(AccountSelectItemPre, _content.transform).GetComponent<AccountSelectItem>();
        accountSelectItem.ViewStartInit();
        accountSelectItem.itemIndex = itemIndex;
        accountSelectItem.InitData(account, password, name);
        // The item goes into both the flat list used by OnSelect and the page list used by
        // ShowGroup.
        _accountSelectItems.Add(accountSelectItem);
        accountSelectItemGroup[key].Add(accountSelectItem);
    }

    /// <summary>
    /// Shows page groupIndex and sets the paging buttons. Example with three pages: 0 hides Top and
    /// shows Down, 1 shows both, 2 shows Top and hides Down. A value of 3 clamps currentPageIndex
    /// to 2 and returns with nothing changed.
    /// </summary>
    [AddListenerEvent]
    void ShowGroup(int groupIndex)
    {
        currentPageIndex = groupIndex;
        // A single page needs no paging, so both page buttons and their images are hidden and the
        // index is reset to 0. Which items show below still follows groupIndex.
        if (accountSelectItemGroup.Count == 1)
        {
            currentPageIndex = 0;
            DisPlayObj(false,_downPage,_downPageSelect.gameObject,_downPageNoSelect.gameObject,_topPage,_topPageSelect.gameObject,_topPageNoSelect.gameObject);
        }
        else
        {
            // With no pages at all, Count - 1 is -1. Any index of 0 or more is then clamped to -1,
            // and the method returns before touching any item.
            if (currentPageIndex > accountSelectItemGroup.Count - 1)
            {
                currentPageIndex = accountSelectItemGroup.Count - 1;
                return;
            }
            if (groupIndex == 0)
            {
                DisPlayObj(false,_topPage,_topPageSelect.gameObject,_topPageNoSelect.gameObject);
                DisPlayObj(true,_downPage,_downPageSelect.gameObject,_downPageNoSelect.gameObject);
            }
            else if (groupIndex == accountSelectItemGroup.Count - 1)
            {
                DisPlayObj(false,_downPage,_downPageSelect.gameObject,_downPageNoSelect.gameObject);
                DisPlayObj(true,_topPage,_topPageSelect.gameObject,_topPageNoSelect.gameObject);
            }
            else
            {
                DisPlayObj(true,_topPage,_topPageSelect.gameObject,_topPageNoSelect.gameObject);
                DisPlayObj(true,_downPage,_downPageSelect.gameObject,_downPageNoSelect.gameObject);
            }
        }

        // Items whose page key differs from groupIndex are hidden and the items on that page are
        // shown, so only one page is visible at a time.
        foreach (KeyValuePair<int,List<AccountSelectItem>> kv in accountSelectItemGroup)
        {
            if (groupIndex != kv.Key)
            {
                foreach (AccountSelectItem accountSelectItem in kv.Value)
                {
                    accountSelectItem.Hide();
                }
                continue;
            }
            foreach (AccountSelectItem accountSelectItem in kv.Value)
            {
                accountSelectItem.Show();
            }
        }
    }

    //*代码生成复制开始处
    protected override void InitView()
    {
        // Each field is bound to the named child. The Sure, TopPage, DownPage and Return paths are
        // each bound three times: as GameObject, Interactable and pressable button on one object.
        this.BindUi(ref _content,"Scroll View/Viewport/Content");
        this.BindUi(ref _sureNoSelect,"SureNoSelect");
        this.BindUi(ref _sureSelect,"SureSelect");
        this.BindUi(ref _sure,"Sure");
        this.BindUi(ref _sureInteractable,"Sure");
        this.BindUi(ref _surePressableButtonHoloLens2,"Sure");
        this.BindUi(ref _topPageNoSelect,"TopPageNoSelect");
        this.BindUi(ref _topPageSelect,"TopPageSelect");
        this.BindUi(ref _downPageNoSelect,"DownPageNoSelect");
        this.BindUi(ref _downPageSelect,"DownPageSelect");
        this.BindUi(ref _topPage,"TopPage");
        this.BindUi(ref _topPageInteractable,"TopPage");
        this.BindUi(ref _topPagePressableButtonHoloLens2,"TopPage");
        this.BindUi(ref _downPage,"DownPage");
        this.BindUi(ref _downPageInteractable,"DownPage");
        this.BindUi(ref _downPagePressableButtonHoloLens2,"DownPage");
        this.BindUi(ref _returnNoSelect,"ReturnNoSelect");
        this.BindUi(ref _returnSelect,"ReturnSelect");
        this.BindUi(ref _return,"Return");
        this.BindUi(ref _returnInteractable,"Return");
        this.BindUi(ref _returnPressableButtonHoloLens2,"Return");
    }

    protected override void InitListener()
    {
    }
    //*代码生成复制结束处

    [AddListenerEvent]
    void OnSelect(int index, string account, string password)
    {
        // Called by an item when it is clicked. Every item whose itemIndex equals index is
        // selected and all others are cleared, including items on hidden pages. The credentials
        // are then kept for Sure and Return.
        foreach (AccountSelectItem accountSelectItem in _accountSelectItems)
        {
            if (accountSelectItem.itemIndex == index)
            {
                accountSelectItem.OnSelect();
                continue;
            }
            accountSelectItem.OnUnSelect();
        }

        this.account = account;
        this.password = password;
    }

    /// <summary>
    /// Detaches each button's handlers from both its Interactable receivers and its
    /// pressable-button events. The casts assume event 0 holds a focus receiver and event 1 a press
    /// receiver; otherwise they throw InvalidCastException.
    /// </summary>
    public override void OnViewHide()
    {
        base.OnViewHide();
        //*代码生成复制开始处
        ((InteractableOnFocusReceiver)_sureInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnSureEnter);
        ((InteractableOnFocusReceiver)_sureInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnSureExit);
        ((InteractableOnPressReceiver)_sureInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnSurePressed);
        ((InteractableOnPressReceiver)_sureInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnSureRelease);
        _surePressableButtonHoloLens2.ButtonPressed.RemoveListener(OnSurePressed);
        _surePressableButtonHoloLens2.ButtonReleased.RemoveListener(OnSureRelease);
        ((InteractableOnFocusReceiver)_topPageInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnTopPageEnter);
        ((InteractableOnFocusReceiver)_topPageInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnTopPageExit);
        ((InteractableOnPressReceiver)_topPageInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnTopPagePressed);
        ((InteractableOnPressReceiver)_topPageInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnTopPageRelease);
        _topPagePressableButtonHoloLens2.ButtonPressed.RemoveListener(OnTopPagePressed);
        _topPagePressableButtonHoloLens2.ButtonReleased.RemoveListener(OnTopPageRelease);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnReturnEnter);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnReturnExit);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnReturnPressed);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnReturnRelease);
        ((InteractableOnFocusReceiver)_downPageInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnDownPageEnter);
        ((InteractableOnFocusReceiver)_downPageInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnDownPageExit);
        ((InteractableOnPressReceiver)_downPageInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnDownPagePressed);
        ((InteractableOnPressReceiver)_downPageInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnDownPageRelease);
        _downPagePressableButtonHoloLens2.ButtonPressed.RemoveListener(OnDownPagePressed);
        _downPagePressableButtonHoloLens2.ButtonReleased.RemoveListener(OnDownPageRelease);
        //*代码生成复制结束处
    }
}
