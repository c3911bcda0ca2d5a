/*
 * Keeps the PlayerPos entity on the main camera and decides, on a repeating task, whether to show
 * the designated-area warning. GroundEntityItem sets isEnter from its trigger and the dialog
 * windows set isOpen, both through the listener framework.
 */
using VallezaFramework;
using UnityEngine;

public class PlayerPosSceneComponent : SceneComponent
{
    private Camera _camera;
    private Transform _playerPos;
    [SerializeField] private bool isEnter;
    [SerializeField] private bool isOpen;

    [AddListenerEvent]
    private void SetIsEnter(bool value)
    {
        isEnter = value;
    }

    [AddListenerEvent]
    private void SetOpen(bool value)
    {
        isOpen = value;
    }


    public override void StartComponent()
    {
        _camera = this.GetEntity<Camera>("Main Camera");
        _playerPos = this.GetEntity<EntityItem>("PlayerPos").transform;
        // Registers OnCheck as a task with a 0.02 interval. The camera and PlayerPos are looked up
        // first because every run of OnCheck uses them.
        AddTask("角色位置检测", 0.02f, 0, null, null, OnCheck);
    }

    private void OnCheck()
    {
        _playerPos.transform.position = _camera.transform.position;
        // The move happens before any early return, so PlayerPos follows the camera in every mode.
        // Then assessment mode or a missing warning view ends the check. No first scan, a closed
        // check or being inside the ground each hide the warning; only otherwise is it shown.
        if (RuntimeDataFrameComponent.Instance.operationModel == RuntimeDataFrameComponent.OperationModel.AssessmentMode) return;
        if (!ViewFrameComponent.Instance.GetViewExistence(typeof(PleaseConductAnInspectionWithinTheDesignatedArea))) return;
        if (!ListenerFrameComponent.Instance.scanQRCodeSceneComponent.GetIsFirstScan())
        {
            HideView(typeof(PleaseConductAnInspectionWithinTheDesignatedArea));
            return;
        }

        if (!isOpen)
        {
            HideView(typeof(PleaseConductAnInspectionWithinTheDesignatedArea));
            return;
        }

        if (isEnter)
        {
            HideView(typeof(PleaseConductAnInspectionWithinTheDesignatedArea));
            return;
        }

        ShowView(typeof(PleaseConductAnInspectionWithinTheDesignatedArea));
    }

    public override void EndComponent()
    {
    }
}
