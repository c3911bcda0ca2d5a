/*
 * A fixed view with no bound elements or listeners, which the submit component shows for one
 * second after a successful upload.
 */
using VallezaFramework;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
[ViewGenerateScripts("Assets/Scripts/HotUpdate/UI/GenerateCode", "VallezaFramework", "UI")]
public class MeterFailureIncidentSubmitScoreCompleted:BaseWindow
{
    public override void Init()
    {
    }

    protected override void InitView()
    {
    }

    protected override void InitListener()
    {
    }
}
