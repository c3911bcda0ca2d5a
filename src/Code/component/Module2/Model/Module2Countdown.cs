/*
 * Shows a countdown label that drops by one on each tick of a repeating task. When the task ends,
 * it forces an assessment submission with a score of 0, unless a submission is already running or
 * finished. Init adds the task under a name key, and OnViewDestroy removes it by that same key, so
 * the two strings must stay identical.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module2Countdown : BaseWindow
{
    public int countdown;


    private Follow _followFollow;

    private TextMeshProUGUI _content;

    public override void Init()
    {
        // The label is written once before any tick, so it shows the full starting value instead
        // of staying blank until the first decrement.
        _content.text = DataFrameComponent.TimeConversionToString(countdown);
        AddTask("倒计时", 1, countdown, () => { }, CountdownEnd, () =>
        {
            countdown--;
            _content.text = DataFrameComponent.TimeConversionToString(countdown);
        });
    }

    private void CountdownEnd()
    {
        if (!ListenerFrameComponent.Instance.module2SubmitSceneComponent.GetIsSubmiting() &&
            !ListenerFrameComponent.Instance.module2SubmitSceneComponent.GetIsSubmitOver())
        {
            ListenerFrameComponent.Instance.module2SubmitSceneComponent.SetScore(0);
            HideAllView();
            ListenerFrameComponent.Instance.module2SubmitSceneComponent.OnSubmit();
        }
    }

    protected override void InitView()
    {
        BindUi(ref _followFollow, "Follow");
        BindUi(ref _content, "Follow/Content");
    }

    protected override void InitListener()
    {
    }

    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        RemoveTask("倒计时");
    }
}
