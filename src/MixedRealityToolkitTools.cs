using VallezaFramework;
using Microsoft.MixedReality.Toolkit;
using UnityEngine;

public class MixedRealityToolkitTools : MonoBehaviour
{
    private MixedRealityToolkit mixedRealityToolkit;
    private MixedRealityToolkitConfigurationProfile activeProfile;
    public bool DiagnosticsEnable;
    public bool SpatialAwarenessEnable;

    
    
    private void Awake()
    {
        // A MixedRealityToolkit must be in the scene. The two toggles are written to its active
        // profile in Awake, before any Start runs.
        mixedRealityToolkit = FindObjectOfType<MixedRealityToolkit>();
        activeProfile = mixedRealityToolkit.ActiveProfile;

        // 手部调试信息
        activeProfile.SetDiagnosticsSystemEnabled(DiagnosticsEnable);

        // 屏蔽空间扫描网格
        activeProfile.SetSpatialAwarenessSystemEnabled(SpatialAwarenessEnable);
    }

    // Start is called before the first frame update
    void Start()
    {
     
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
