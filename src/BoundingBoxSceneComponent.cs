/*
 * Holds a reference to a target object, but its start and end hooks do nothing.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;

public class BoundingBoxSceneComponent : SceneComponent
{
    public GameObject target;
    
    public override void StartComponent()
    {
    
        
        
    }

    public override void EndComponent()
    {

    }
}
