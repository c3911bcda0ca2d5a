/*
 * On start, shows the Module5HandMenu view and then asks it to reparent itself under the hand menu
 * canvas, so the view exists before it is moved.
 */
using VallezaFramework;

public class Module5HandMenuSceneComponent : SceneComponent {
	public override void StartComponent() {
		ShowView(typeof(Module5HandMenu));
		ListenerFrameComponent.Instance.module5HandMenu.MoveToHandMenuCanvas();
	}

	public override void EndComponent() {
		
	}
}
