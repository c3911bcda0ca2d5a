/*
 * On start, asks the scene loader for the scene named in loadSceneName, passing
 * LoadSceneMode.Single; the name can be changed in the Inspector.
 */
using VallezaFramework;
using UnityEngine.SceneManagement;

public class LoadFistSceneAssetBundleSceneComponent : SceneComponent
{
    public string loadSceneName = "SelectModel";

    public override void StartComponent()
    {
        SceneLoadFrameComponent.Instance.SceneLoad(loadSceneName,LoadSceneMode.Single);
    }

    public override void EndComponent()
    {
    }
}
