/*
 * Keeps a per-scene placement offset for the environment model in a JSON file on device storage.
 * On start it hides the Env entity and creates the file if it is absent, with zero position and
 * rotation and a scale of 10000, then loads it. The first QR scan reveals Env, anchors it at the
 * QRCode entity's position, and hands the loaded data to the shared envMove object, which places
 * it and refreshes its UI. On end, the current move data is written back unless it still equals
 * those defaults.
 */
using VallezaFramework;
using HotFix;
using Microsoft.MixedReality.Toolkit.Utilities;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

/// <summary>
/// 设备微调场景控制组件
/// </summary>
public class EnvMoveSceneComponent : SceneComponent, IQRCode
{
    private EnvMoveData envMoveData;

    public override void StartComponent()
    {
        // In assessment mode the Ground outline is switched off. The null check keeps scenes
        // without a Ground entity from failing.
        if (RuntimeDataFrameComponent.Instance.operationModel==RuntimeDataFrameComponent.OperationModel.AssessmentMode)
        {
            if (GetEntity("Ground") != null)
            {
                GetEntity<MeshOutline>("Ground").enabled = false;
            }
        }

        DisplayEntity(false, "Env");

        // The file name is the active scene name plus "EnvMove.json", so each scene keeps its own
        // offsets.
        string path = DataFrameComponent.Path_DeviceStorage(false) + "/" + SceneManager.GetActiveScene().name +
                      "EnvMove.json";
        if (!System.IO.File.Exists(path))
        {
            Debug.Log("创建新的表:" + path);
            envMoveData = new EnvMoveData();
            envMoveData.posx = 0;
            envMoveData.posy = 0;
            envMoveData.posz = 0;

            envMoveData.rotx = 0;
            envMoveData.roty = 0;
            envMoveData.rotz = 0;

            // These scale values are the same ones SaveEnvMoveData treats as unchanged.
            envMoveData.scalex = 10000;
            envMoveData.scaley = 10000;
            envMoveData.scalez = 10000;

            string value = JsonUtility.ToJson(envMoveData, true);

            FileOperationComponent.SaveTextToLoad(DataFrameComponent.Path_DeviceStorage(false),
                SceneManager.GetActiveScene().name + "EnvMove.json", value);
        }

        // The data is read back from disk even right after creation, so both paths end with
        // envMoveData parsed from the same file.
        envMoveData = JsonUtility.FromJson<EnvMoveData>(
            FileOperationComponent.GetTextToLoad(DataFrameComponent.Path_DeviceStorage(false),
                SceneManager.GetActiveScene().name + "EnvMove.json"));
    }

    [AddListenerEvent]
    private void SaveEnvMoveData()
    {
        EnvMoveData moveData = ListenerFrameComponent.Instance.envMove.GetMoveData();

        // Skips writing only when every field equals the defaults and display is true. Any moved,
        // rotated, rescaled or hidden state is saved.
        if (moveData.posx == 0 && moveData.posy == 0 && moveData.posz == 0 && moveData.rotx == 0 && moveData.roty == 0 && moveData.rotz == 0 && moveData.scalex == 10000 &&
            moveData.scaley == 10000 && moveData.scalez == 10000 && moveData.display == true)
        {
            return;
        }

        string envMove = JsonUtility.ToJson(moveData);
        FileOperationComponent.SaveTextToLoad(DataFrameComponent.Path_DeviceStorage(false),
            SceneManager.GetActiveScene().name + "EnvMove.json", envMove);
    }

    public override void EndComponent()
    {
        // Saves on scene end, so offsets changed during the session are loaded the next time this
        // scene starts.
        SaveEnvMoveData();
    }

    public void FirstScan(string scanContent)
    {
        HideView(typeof(QRCodeTips));

        EntityItem QRCodeItem = GetEntity<EntityItem>("QRCode");

        DisplayEntity(true, "Env");

        // Order matters here. The QR anchor position and the move data must be set on envMove
        // before ChangeEnvPos places the environment and UpdateUI reflects the new values.
        ListenerFrameComponent.Instance.envMove.SetScanQrCodePos(QRCodeItem.transform.position);

        ListenerFrameComponent.Instance.envMove.SetMoveData(envMoveData);

        ListenerFrameComponent.Instance.envMove.ChangeEnvPos();

        ListenerFrameComponent.Instance.envMove.UpdateUI();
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
