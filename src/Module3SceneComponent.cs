/*
 * Scene component for module three that does nothing on start. It shows the Module3AlreadyKnown
 * window only when the first QR scan arrives through FirstScan; its other scan callbacks are
 * empty.
 */
using VallezaFramework;

public class Module3SceneComponent : SceneComponent,IQRCode
{
    public override void StartComponent()
    {
        
    }

    private void Init()
    {
        ShowView(typeof(Module3AlreadyKnown));
    }

    public override void EndComponent()
    {
    }

    public void FirstScan(string scanContent)
    {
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
