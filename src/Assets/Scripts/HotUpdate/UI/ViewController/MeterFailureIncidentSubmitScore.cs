/*
 * Waiting view for the upload, animating trailing dots. Init registers a task with a 0.5 interval
 * whose third callback cycles the text. OnViewDestroy removes the task by the same name used in
 * Init.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
[ViewGenerateScripts("Assets/Scripts/HotUpdate/UI/GenerateCode", "VallezaFramework", "UI")]
public class MeterFailureIncidentSubmitScore : BaseWindow
{
    #region 脚本工具生成的代码

    private TextMeshProUGUI _content;

    protected override void InitView()
    {
        BindUi(ref _content, "Content");
    }


    protected override void InitListener()
    {
    }

    #endregion

    private int count;

    public override void Init()
    {
        AddTask("上传等待",0.5f,0, () =>
        {
        }, () =>
        {
        }, () =>
        {
            count++;
            // count is never reset, so the dots carry on across openings; from 0 the ticks show
            // two, three, then one dot (count 1, 2, 3).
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

    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        RemoveTask("上传等待");
    }
}
