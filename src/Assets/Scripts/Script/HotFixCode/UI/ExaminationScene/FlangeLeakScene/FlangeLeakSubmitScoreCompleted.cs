/*
 * Binds the content text of the view that the submit component shows for one second after a
 * successful upload; Init does nothing else.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;

/// <summary>
/// CompleteScore完成
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class FlangeLeakSubmitScoreCompleted : BaseWindow
{
    private TextMeshProUGUI _content;
    public override void Init()
    {
       
    }

    #region InitView

    protected override void InitView()
    {
        BindUi(ref _content, "Follow/Content");
    }

    protected override void InitListener()
    {
        
    }
    #endregion
}
