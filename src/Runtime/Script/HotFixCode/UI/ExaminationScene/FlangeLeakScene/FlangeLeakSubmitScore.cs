/*
 * Shows an animated waiting message during the score upload. The submit component shows this view
 * before sending and hides it on success.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using TMPro;
using UnityEngine;

/// <summary>
/// CompleteScore成绩上传
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class FlangeLeakSubmitScore : BaseWindow
{
    private TextMeshProUGUI _content;
    public override void Init()
    {
        // Each tick cycles the text through two, three and one dot as count goes 1, 2, 3. count is
        // a field that is never reset here, so reopening the view continues the cycle.
        AddTask("上传等待", 0.5f, 0,() =>
        {
           
        },() =>
        {
            
        },() =>
        {
            count++;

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

    private int count;
    
    #region InitView

    protected override void InitView()
    {
        BindUi(ref _content, "Follow/Content");
    }

    protected override void InitListener()
    {
      
    }
    #endregion
    
    public override void OnViewDestroy()
    {
        base.OnViewDestroy();
        
        // The task is removed by the same name it was added under when the view is destroyed.
        RemoveTask("上传等待");
    }
}
