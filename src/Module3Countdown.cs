/*
 * Shows a time limit for module 3 and submits when it runs out. Init shows the starting value,
 * then registers a task named 倒计时 whose tick callback lowers countdown by one and redraws the
 * text. The task's end callback submits, and OnViewDestroy removes the task by the same name.
 */
#region 引用
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
#endregion


[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module3Countdown : BaseWindow
{
    /// <summary>
    /// Lowered in place on each tick; Init does not reset it, so a second Init starts from whatever
    /// value the first one left.
    /// </summary>
    public int countdown;
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
	{
        _content.text = DataFrameComponent.TimeConversionToString(countdown);
        AddTask("倒计时", 1, countdown, () => { }, CountdownEnd, () =>
        {
            countdown--;
            _content.text = DataFrameComponent.TimeConversionToString(countdown);
        });
    }

    private void CountdownEnd()
    {
        // Submits only if no submit is running or finished, so a submit already made through the
        // Sure button is not repeated.
        if(!ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetIsSubmiting() &&!ListenerFrameComponent.Instance.module3SubmitSceneComponent.GetIsSubmitOver()) 
            ListenerFrameComponent.Instance.module3SubmitSceneComponent.OnSubmit();
    }
    /// <summary>
    /// 初始化UI控件
    /// </summary>
    protected override void InitView()
	{
		BindUi(ref _followFollow, "Follow");
		BindUi(ref _content, "Follow/Content");
	}

	/// <summary>
	/// 初始化监听
	/// </summary>
	protected override void InitListener()
	{

	}
    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        RemoveTask("倒计时");
    }
    #region 监听事件

    #endregion


    #region 生成的代码
    private Follow _followFollow;
    private TextMeshProUGUI _content;
    #endregion
}
