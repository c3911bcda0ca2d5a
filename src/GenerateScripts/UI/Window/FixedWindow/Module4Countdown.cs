/*
 * Countdown window that Module4AlreadyKnown opens in assessment mode. Init writes countdown as
 * time text and registers a named task: one callback decrements countdown and rewrites the text,
 * and another is CountdownEnd. CountdownEnd starts module 4's submission only if none is running
 * or finished, so a manual submit and the timeout do not both submit.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module4Countdown : BaseWindow
{
    private Follow _followFollow;
    private TextMeshProUGUI _content;
    public int countdown;
    public override void Init()
    {
        _content.text = DataFrameComponent.TimeConversionToString(countdown);
        AddTask("倒计时", 1, countdown, () =>
        {

        }, CountdownEnd, () =>
        {
            countdown--;
            _content.text = DataFrameComponent.TimeConversionToString(countdown);
        });
    }
    void CountdownEnd()
    {
        if (!ListenerFrameComponent.Instance.module4SubmitSceneComponent.GetIsSubmiting() && !ListenerFrameComponent.Instance.module4SubmitSceneComponent.GetIsSubmitOver())
        {
            ListenerFrameComponent.Instance.module4SubmitSceneComponent.OnSubmit();
        }
    }

    /// <summary>
    /// 定义了Ui要怎么加载,帮助ui去给自己的字段赋值(将父级上需要引用的子对象挂载到字段上)
    /// </summary>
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
        // This must use the same task name that Init passed to AddTask, or the task is not
        // removed.
        RemoveTask("倒计时");

    }
}
