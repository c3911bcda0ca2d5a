/*
 * Sets the outline width of every MeshOutline in the scene to the inspector value when the
 * component starts; later-added outlines keep their own width.
 */
using System;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;

public class MeshOutlineSceneComponent : SceneComponent
{
    /// <summary>
    /// The inspector slider is limited to 0.001 to 1, but code can assign values outside it.
    /// </summary>
    [Range(0.001f,1f)]
    public float outlineWidth = 0.001f;
        public override void StartComponent()
        {
            foreach (var item in DataFrameComponent.Hierarchy_GetAllObjectsInScene<MeshOutline>())
            {
                item.OutlineWidth = outlineWidth;
            }
        }

        public override void EndComponent()
        {
            
        }
}
