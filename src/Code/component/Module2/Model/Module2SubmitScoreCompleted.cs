/*
 * Shows the upload-complete message. OnSubmit shows it for 1000 ms between the waiting view and
 * the score view.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module2SubmitScoreCompleted : BaseWindow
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
