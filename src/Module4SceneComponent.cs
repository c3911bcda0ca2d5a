/*
 * Nothing happens on start. The first QR scan calls Init, which shows the Module4AlreadyKnown
 * window. The other QR callbacks and EndComponent are empty.
 */
using VallezaFramework;

public class Module4SceneComponent : SceneComponent,IQRCode
{
    public override void StartComponent()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        ShowView(typeof(Module4AlreadyKnown));
    }
    public override void EndComponent()
    {
    }



    #region 二维码监听

    public void FirstScan(string scanContent)
    {
        // Init runs on each FirstScan call, so every first-scan notification shows the window
        // again.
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
    #endregion
}
