/*
 * Window whose Init, InitView and InitListener overrides are all empty, so it adds nothing beyond
 * BaseWindow behaviour.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireSubmitScoreCompleted : BaseWindow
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
