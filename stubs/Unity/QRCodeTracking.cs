// Stand-in for the headset's QR code tracking (the QRCodeSample namespace): raises a detection with the
// code's text and where it was seen. The Player's `scan` command makes the detection.
using System;
using UnityEngine;

namespace QRCodeSample
{
    public static class QRCodesManager
    {
        public static event Action<string, Vector3> QRCodeDetected;

        public static void Detect(string text, Vector3 position)
        {
            QRCodeDetected?.Invoke(text, position);
        }

        public static void Reset()
        {
            QRCodeDetected = null;
        }
    }
}
