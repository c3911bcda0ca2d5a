/*
 * Shows an animated waiting message while the score upload runs. The message is driven by a
 * repeating named task that Init adds and OnViewDestroy removes by the same name.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;

/// <summary>
/// 提交成绩
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireSubmitScore: BaseWindow
{
    #region 生成代码

    private TextMeshProUGUI _content;

    #endregion

    private int count;
    public override void Init()
    { 
        AddTask("上传等待",0.5f, 0, ()=>{}, ()=>{}, () =>
        {
            // count is raised before the check, so the first tick shows two dots, then three, then
            // one, and the cycle repeats.
            count++;
            if (count % 3 == 0)
            {
                _content.text = "上传等待.";
            }
            else if (count % 3 == 1)
            {
                _content.text = "上传等待..";
            }
            else if(count % 3 == 2)
            {
                _content.text = "上传等待...";
            }
        });
    }

    protected override void InitView()
    { 
        BindUi(ref _content,"Follow/Content");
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
