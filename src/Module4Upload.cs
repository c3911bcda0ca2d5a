/*
 * This is an empty window: Init, view binding and listener setup do nothing.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Module4Upload : BaseWindow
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
