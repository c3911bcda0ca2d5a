/*
 * On request, switches every particle system in the scene to hierarchy scaling, so particles scale
 * with their parents' transforms.
 */
using VallezaFramework;
using UnityEngine;

public class ParticleSystemSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
        
    }

    public override void EndComponent()
    {
        
    }

    public void SetZoomFollowParent()
    {
        var particleSystems = DataFrameComponent.Hierarchy_GetAllObjectsInScene<ParticleSystem>();
        foreach (var item in particleSystems)
        {
            item.scalingMode =ParticleSystemScalingMode.Hierarchy;
        }
    }
}
