/*
 * Shows a countdown of `countdown` seconds on a follow panel. A framework task named "倒计时" ticks
 * every second, lowering the value and redrawing the text. When the task ends, it asks the module
 * 5 submit component to submit, unless a submit is already running or finished. Destroying the
 * view removes the task, so no further ticks or end callback come from this panel.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module5Countdown : BaseWindow
{
    /// <summary>
    /// 倒计时时长 以s为单位
    /// </summary>
    public int countdown;

    private Follow _followFollow;
    private TextMeshProUGUI _content;
    public override void Init()
    {
        // The starting value is written before the task starts, so the full time shows before the
        // first tick.
        _content.text = DataFrameComponent.TimeConversionToString(countdown);

        AddTask("倒计时", 1, countdown, () =>
        {
        }, CountdownEnd, () =>
        {
            // The field itself is decremented, so after the last tick it holds the remaining
            // seconds.
            countdown--;
            _content.text = DataFrameComponent.TimeConversionToString(countdown);
        });
    }

    private void CountdownEnd()
    {
        if (!ListenerFrameComponent.Instance.module5SubmitSceneComponent.GetIsSubmiting()&&!ListenerFrameComponent.Instance.module5SubmitSceneComponent.GetIsSubmitOver())
        {
            ListenerFrameComponent.Instance.module5SubmitSceneComponent.OnSubmit();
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
