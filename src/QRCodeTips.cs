/*
 * Window whose Init, InitView and InitListener overrides are empty, adding no bindings or
 * listeners.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class QRCodeTips : BaseWindow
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
