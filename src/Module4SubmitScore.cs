/*
 * Waiting panel shown while the score uploads. A framework task fires every 0.5 s and cycles the
 * text through one, two and three trailing dots. Destroying the view removes the task.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;

/// <summary>
/// 模块4 的提交分数面板
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module4SubmitScore : BaseWindow
{
    private Follow _followFollow;
    private TextMeshProUGUI _content;

    /// <summary>
    /// 等待文本切换的计数
    /// </summary>
    int count = 0;

    public override void Init()
    {
        //切换文本
        AddTask("上传等待", .5f, 0, () =>
        {
        }, () =>
        {
        }, () =>
        {
            count++;
            // The counter is incremented before the check, so the ticks go 1 → "..", 2 → "...", 3
            // → ".". The cycle therefore starts at two dots.
            if (count % 3 == 0)
            {
                _content.text = "上传等待.";
            }
            else if (count % 3 == 1)
            {
                _content.text = "上传等待..";
            }
            else if (count % 3 == 2)
            {
                _content.text = "上传等待...";
            }
        });
    }

    protected override void InitView()
    {
        BindUi(ref _followFollow, "Follow");
        BindUi(ref _content, "Follow/Content");
    }

    protected override void InitListener()
    {
    }

    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        RemoveTask("上传等待");
    }
}
