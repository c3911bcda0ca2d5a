/*
 * Counts down the meter failure assessment time once per second. When the time runs out it starts
 * the score upload, unless an upload is already running or done.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;

/// <summary>
/// 仪表倒计时
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class MeterFailureIncidentCountdown : BaseWindow
{
    public int countdown;
    private TextMeshProUGUI _content;

    public override void Init()
    {   
        // countdown holds whole seconds, and each tick lowers the field itself before formatting
        // it, so it holds the seconds left.
        _content.text = DataFrameComponent.TimeConversionToString(countdown);
        AddTask("倒计时",1.00f, countdown,() =>
        {
        },CountdownEnd,()=>
        {
            countdown--;
            _content.text = DataFrameComponent.TimeConversionToString(countdown);
        });
    }

    private void CountdownEnd()
    {
        // The guard keeps the timer from starting a second upload when the hand menu has already
        // started one or the upload has finished.
        if (!ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmiting() && !ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.GetIsSubmitOver())
        {
            ListenerFrameComponent.Instance.meterFailureIncidentSubmitSceneComponent.OnSubmit();
        }
    }

    #region InitView

    protected override void InitView()
    {
        BindUi(ref _content, "Content");
    }

    protected override void InitListener()
    {
    }
    #endregion

    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        
        // The task is removed by the same name it was added under when the view is destroyed.
        RemoveTask("倒计时");
    }
}
