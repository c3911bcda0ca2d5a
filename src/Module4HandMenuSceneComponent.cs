/*
 * Starting the component shows the Module4HandMenu window, then parents it under the hand menu
 * canvas.
 */
using VallezaFramework;

/// <summary>
/// 模块4 手部菜单
/// </summary>
public class Module4HandMenuSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
        ShowView(typeof(Module4HandMenu));
        ListenerFrameComponent.Instance.module4HandMenu.MoveToHandMenuCanvas();
    }

    public override void EndComponent()
    {

    }
}
