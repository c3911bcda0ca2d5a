/*
 * Waiting window shown while the module three score uploads, animating its label with a changing
 * number of dots through a named repeating task.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module3SubmitScore : BaseWindow
{
    private Follow _followFollow;

    private TextMeshProUGUI _content;

    private int count = 0;
    /// <summary>
    /// 初始化PlayerUI
    /// </summary>
    public override void Init()
    {
        AddTask("上传等待",0.5f,0,()=>{ }, () => {},()=>
        {
            // count rises on each call and its remainder picks the dots: 1 gives two, 2 gives
            // three, 3 gives one, so the label cycles through one to three dots.
            count++;
            if (count % 3 ==0)
            {
                _content.text = "上传等待.";
            }
            else if (count % 3 ==1)
            {
                _content.text = "上传等待..";
            }
            else if (count % 3 ==2)
            {
                _content.text = "上传等待...";
            }
        });
    }
    
    /// <summary>
    /// 初始化View层级的UI控件
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _followFollow,"Follow");
        BindUi(ref _content, "Follow/Content");
    }

    /// <summary>
    /// 监听Gameobject事件
    /// </summary>
    protected override void InitListener()
    {
    }

    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        // Removing the task by the same name stops the label updates once the view is destroyed.
        RemoveTask("上传等待");
    }
    
    
}
