/// <summary>
/// 二维码识别监听
/// </summary>
public interface IQRCode
{
    //第一次识别
    void FirstScan(string scanContent);

    //再次识别
    void UpdateScan(string scanContent);

    //是否识别成功
    void IsRecogniszeSucceed(bool isRecogniszeSucceed);

    //识别内容
    void QRContent(string QRContent);
}
