/*
 * Starts the module's hand menu by showing it and then moving it onto the hand menu canvas.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using UnityEngine;

public class Module2HandMenuSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
        ShowView(typeof(Module2HandMenu));
        ListenerFrameComponent.Instance.module2HandMenu.MoveToHandMenuCanvas();
    }

    public override void EndComponent()
    {
    }
}
