/*
 * Shows the meter failure hand menu when the component starts and moves it onto the hand menu
 * canvas; ending does nothing.
 */
using VallezaFramework;

public class MeterFailureIncidentHandMenuSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
        ShowView(typeof(MeterFailureIncidentHandMenu));
        ListenerFrameComponent.Instance.meterFailureIncidentHandMenu.MoveToHandMenuCanvas();
    }

    public override void EndComponent()
    {
       
    }
}
