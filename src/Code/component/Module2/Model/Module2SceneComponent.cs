/*
 * Waits for the first QR scan before showing the Module2AlreadyKnown view; starting the component
 * alone shows nothing.
 */
using VallezaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Module2SceneComponent : SceneComponent, IQRCode
{
    public override void StartComponent()
    {
        
    }

    void Init()
    {
        ShowView(typeof(Module2AlreadyKnown));
    }

    public override void EndComponent()
    {
    }

    public void FirstScan(string scanContent)
    {
        // Each FirstScan call shows the view again; the other scan callbacks are ignored.
        Init();
    }

    public void UpdateScan(string scanContent)
    {
    }

    public void IsRecogniszeSucceed(bool isRecogniszeSucceed)
    {
    }

    public void QRContent(string QRContent)
    {
    }
}
