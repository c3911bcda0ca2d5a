using QRCodeSample;
using UnityEngine;
using VallezaFramework;

public class ScanQRCodeSceneComponent : SceneComponent
{
    private bool isFirstScan;

    public override void StartComponent()
    {
        QRCodesManager.QRCodeDetected += OnQRCodeDetected;
    }

    public override void EndComponent()
    {
        QRCodesManager.QRCodeDetected -= OnQRCodeDetected;
    }

    private void OnQRCodeDetected(string content, Vector3 position)
    {
        bool firstScan = !isFirstScan;
        isFirstScan = true;
        GetEntity<EntityItem>("QRCode").transform.position = position;
        foreach (IQRCode qrCode in DataFrameComponent.Hierarchy_GetAllObjectsInScene<IQRCode>())
        {
            qrCode.IsRecogniszeSucceed(true);
            qrCode.QRContent(content);
            if (firstScan)
            {
                qrCode.FirstScan(content);
            }
            else
            {
                qrCode.UpdateScan(content);
            }
        }
    }

    [AddListenerEvent]
    private bool GetIsFirstScan()
    {
        return isFirstScan;
    }
}
