/*
 * Window class for a module three upload view whose Init, InitView and InitListener are all empty,
 * so it binds no controls and registers no callbacks.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using QRCodeSample;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module3Upload : BaseWindow
{


    /// <summary>
    /// 初始化PlayerUI
    /// </summary>
    public override void Init()
    {
    }


    /// <summary>
    /// 初始化View层级的UI控件
    /// </summary>
    protected override void InitView()
    {
        
    }

    /// <summary>
    /// 监听Gameobject事件
    /// </summary>
    protected override void InitListener()
    {
    }
}
