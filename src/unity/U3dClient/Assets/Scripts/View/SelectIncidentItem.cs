/*
 * One selectable incident entry. Its button handlers pass focus and release to the SelectIncident
 * instance held by ListenerFrameComponent, along with itemIndex. That window calls OnSelect or
 * OnUnSelect back here to swap the item's Select and UnSelect objects.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ChildBaseWindowGenerateScripts))]
public class SelectIncidentItem : ChildBaseWindow
{
    private GameObject _unSelect;
    private GameObject _select;
    private PressableButtonHoloLens2 _eventPressableButtonHoloLens2;
    private Interactable _eventInteractable;

    public override void Init()
    {
        MRTKButtonListener.AddListener(
            _eventInteractable,
            _eventPressableButtonHoloLens2,
            OnEventEnter,
            OnEventExit,
            OnEventPressed,
            OnEventRelease
            );
    }

    private void OnEventEnter()
    {
        // Focus goes through the parent window so that every sibling loses its highlight too.
        // Losing focus only clears this item.
        ListenerFrameComponent.Instance.selectIncident.OnEnter(itemIndex);
    }

    private void OnEventExit()
    {
        DisPlayObj(false, _select);
        DisPlayObj(true, _unSelect);
    }

    private void OnEventPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    //选择事故
    private async void OnEventRelease()
    {
        if (!_eventInteractable.HasFocus && !_eventPressableButtonHoloLens2.IsTouching)
        {
            return;
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // After a 245 ms wait, the parent chooses the scene from itemIndex.
        await UniTask.Delay(245);
        ListenerFrameComponent.Instance.selectIncident.OnSelect(itemIndex);
    }

    protected override void InitView()
    {
        BindUi(ref _unSelect,"UnSelect");
        BindUi(ref _select,"Select");
        this.BindUi(ref _eventPressableButtonHoloLens2,"Event");
        this.BindUi(ref _eventInteractable,"Event");
    }

    protected override void InitListener()
    {
    }

    /// <summary>
    /// Base handling runs first, then Select is shown and UnSelect hidden. OnUnSelect sets the
    /// opposite pair.
    /// </summary>
    public override void OnSelect()
    {
        base.OnSelect();
        DisPlayObj(false, _unSelect);
        DisPlayObj(true, _select);
    }

    public override void OnUnSelect()
    {
        base.OnUnSelect();
        DisPlayObj(true, _unSelect);
        DisPlayObj(false, _select);
    }
}
