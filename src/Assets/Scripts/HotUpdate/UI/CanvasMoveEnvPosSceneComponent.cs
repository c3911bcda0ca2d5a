/*
 * Moves the entity EnvCanvas under CanvasPos on start, then applies the inspector offsets as its
 * local position, Euler rotation and scale.
 */
using UnityEngine;
using VallezaFramework;

public class CanvasMoveEnvPosSceneComponent: SceneComponent
{
    public Vector3 posOffset;
    public Vector3 rotOffset;
    public Vector3 scaleOffset;

    public override void StartComponent()
    {
        MoveToEnvPos();
    }

    [AddListenerEvent]
    private void MoveToEnvPos()
    {
        // Parenting comes first so the three values are relative to CanvasPos; a scaleOffset left
        // at its zero default collapses the canvas.
        GetEntity<EntityItem>("EnvCanvas").transform.SetParent(GetEntity<EntityItem>("CanvasPos").transform); 
        GetEntity<EntityItem>("EnvCanvas").transform.localPosition = posOffset;
        GetEntity<EntityItem>("EnvCanvas").transform.localEulerAngles = rotOffset;
        GetEntity<EntityItem>("EnvCanvas").transform.localScale = scaleOffset;
    }

    public override void EndComponent()
    {
    }
}
