/*
 * Shows a countdown in a text field. Init writes the start value and adds a task keyed 倒计时 whose
 * callbacks either decrement countdown and rewrite the text, or run CountdownEnd to hide the views
 * and submit the fire scene. Init needs _content bound by InitView, and OnViewDestroy removes the
 * task by the same key.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireCountdown : BaseWindow
{
    public int countdown;

    private Follow _followFollow;
    private TextMeshProUGUI _content;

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

    private void CountdownEnd()
    {
        HideAllView();

        // Submits only if no submission is running or already finished, so the end of the
        // countdown never starts a second one.
        if (!ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmiting() &&
            !ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.GetIsSubmitOver())
        {
            ListenerFrameComponent.Instance.centrifugalPumpCatchFireSubmitSceneComponent.OnSubmit();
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
