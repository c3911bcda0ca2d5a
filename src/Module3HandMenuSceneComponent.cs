/*
 * Shows the module three hand menu when the component starts, then moves it under HandMenuCanvas.
 */
using VallezaFramework;

public class Module3HandMenuSceneComponent: SceneComponent
{
    public override void StartComponent()
    {
        ShowView(typeof(Module3HandMenu));
        ListenerFrameComponent.Instance.module3HandMenu.MoveToHandMenuCanvas();
    }

    public override void EndComponent()
    {
    }
}
