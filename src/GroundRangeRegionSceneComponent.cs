/*
 * Scene component whose start and end hooks are both empty.
 */
using VallezaFramework;
using UnityEngine;

public class GroundRangeRegionSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }
}
