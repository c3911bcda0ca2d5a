/*
 * Reports to the player position component whether something is inside this trigger. Any collider
 * entering sets it to true, and any collider exiting sets it to false.
 */
using VallezaFramework;
using UnityEngine;

public class Module5GroundEntityItem : EntityItem
{
    private void OnTriggerEnter(Collider other)
    {
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetIsEnter(true);
    }

    private void OnTriggerExit(Collider other)
    {
        ListenerFrameComponent.Instance.playerPosSceneComponent.SetIsEnter(false);
    }
}
