/*
 * Defines a window with no bound UI, listeners or startup behaviour.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module2Upload : BaseWindow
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
