/*
 * Confirmation window that Module3SubmitSceneComponent shows for one second after a successful
 * upload, between the waiting window and the score window; it binds only its content label under
 * Follow.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module3SubmitScoreCompleted : BaseWindow
{
    private TextMeshProUGUI _content;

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
        BindUi(ref _content, "Follow/Content");
    }

    /// <summary>
    /// 监听Gameobject事件
    /// </summary>
    protected override void InitListener()
    {
    }
}
