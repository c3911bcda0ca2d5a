/*
 * This panel is shown for one second after a successful upload. It only binds its content text,
 * and Init does nothing.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;

/// <summary>
/// 模块4的提交分数完成的面板
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module4SubmitScoreCompleted : BaseWindow
{
    private TextMeshProUGUI _content;

    public override void Init()
    {
    }

    protected override void InitView()
    {
        BindUi(ref _content, "Follow/Content");
    }

    protected override void InitListener()
    {
    }
}
