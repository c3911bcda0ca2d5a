/*
 * Turns a target object into a touchable MRTK button and can size an Interactable to match a UI
 * Image. Assemble adds each missing component (outline, Interactable, bounding box, near-touch
 * volume and, if enabled, a manipulator), waiting one frame after some of those additions before
 * reading them back. It then fits the bounding box with the assigned materials and hides every
 * scale and rotation handle. When isToolTip is set, it reuses or instantiates a tooltip, waits
 * briefly, adjusts its layout, and points its connector, text and entity name at the configured
 * values. The start and end hooks are empty, so both setup methods run only when something calls
 * them.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Input;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;
using UnityEngine.UI;


public class ButtonAdaptationSceneComponent : SceneComponent
{
    //交互组件
    public Microsoft.MixedReality.Toolkit.UI.Interactable interactable;
    public Image image;

    //交互目标物体
    public GameObject target;

    /// <summary>
    /// Used as the Z local scale in UIAdaptation; X and Y come from the image size instead.
    /// </summary>
    public float scale = 500;

    //物体高亮按钮是否显示
    public bool isMeshOutline = true;

    public Material meshOutlineMaterial;
    public Material boxMaterial;
    public Material BoxGrabbedMaterial;
    public Material wireframeMaterial;
    public Material handleMaterial;
    public Material handleGrabbedMaterial;

    //是否可以整体拖动
    public bool isDrag;

    //是否是弹框提示
    public bool isToolTip;

    //提示预制体
    public GameObject toolTipPre;

    //提示物体
    public GameObject toolTipFollowTarget;

    public string toolTipEntityName;

    //提示内容
    public string content;

    /// <summary>
    /// Requires the Interactable to have children named SeeItSayItLabel, BackPlate and IconAndText;
    /// Transform.Find returns null for a missing name, and the SetActive call then throws.
    /// </summary>
    public void UIAdaptation()
    {
        // Maps the image rect to button scale at 1000 per 32 units: a 64 by 32 rect gives a local
        // scale of (2000, 1000, scale).
        interactable.gameObject.transform.localScale = new Vector3(
            image.rectTransform.rect.width / 32f * 1000f, image.rectTransform.rect.height / 32f * 1000f, scale);
        // Sits 5 units toward local negative Z from the image, so the button lies in front of the
        // image it matches.
        interactable.transform.localPosition =
            image.transform.localPosition + new Vector3(0, 0, -5f);

        //关闭其它东西
        interactable.transform.Find("SeeItSayItLabel").gameObject.SetActive(false);
        interactable.transform.Find("BackPlate").gameObject.SetActive(false);
        interactable.transform.Find("IconAndText").gameObject.SetActive(false);
    }
    

    /// <summary>
    /// This is async void, so callers cannot await it, and the tooltip setup finishes about 0.1 s
    /// after the call returns.
    /// </summary>
    public async void Assemble()
    {
        if (isMeshOutline)
        {
            if (!target.GetComponent<MeshOutline>())
            {
                target.AddComponent<MeshOutline>();
                //等待一帧确保添加成功
                await UniTask.NextFrame();
            }
        }

        //按钮
        if (!target.GetComponent<Interactable>())
        {
            target.AddComponent<Interactable>();
            //等待一帧确保添加成功
            await UniTask.NextFrame();
        }

        // This local hides the interactable field, so the field is never touched here.
        Interactable interactable = target.GetComponent<Interactable>();
        // Clearing first leaves exactly one event, a touch receiver at index 0, which is the
        // layout MRTKButtonListener.Add3DListener casts to.
        interactable.InteractableEvents.Clear();
        interactable.InteractableEvents.Add(new InteractableEvent()
        {
            ReceiverType = typeof(InteractableOnTouchReceiver),
        });

        //添加边界框
        if (!target.GetComponent<BoundingBox>())
        {
            target.AddComponent<BoundingBox>();
            //等待一帧确保添加成功
            await UniTask.NextFrame();
        }

        var component = target.GetComponent<BoundingBox>();
        component.Target = target;
        // GetComponent returns null when the target has no BoxCollider, and the bounds override is
        // then null.
        component.BoundsOverride = target.GetComponent<BoxCollider>();
        component.BoxMaterial = boxMaterial;
        component.BoxGrabbedMaterial = BoxGrabbedMaterial;
        component.WireframeMaterial = wireframeMaterial;
        component.HandleMaterial = handleMaterial;
        component.HandleGrabbedMaterial = handleGrabbedMaterial;

        // Zero-sized, hidden handles leave the box as a visual frame with no scale or rotation
        // handles.
        component.ScaleHandleSize = 0;
        component.RotationHandleSize = 0;
        component.ShowScaleHandles = false;
        component.ShowRotationHandleForX = false;
        component.ShowRotationHandleForY = false;
        component.ShowRotationHandleForZ = false;

        //近触
        if (!target.GetComponent<NearInteractionTouchableVolume>())
        {
            // No frame wait follows this one, and nothing below reads the component back.
            target.AddComponent<NearInteractionTouchableVolume>();
        }

        //添加到整体事件上
        if (isDrag)
        {
            if (!target.GetComponent<ObjectManipulator>())
            {
                target.AddComponent<ObjectManipulator>();
            }

            target.GetComponent<ObjectManipulator>().HostTransform = target.transform;
        }

        //提示
        if (isToolTip)
        {
            // Returning here keeps the components already added above and skips only the tooltip.
            if (toolTipPre == null)
            {
                Debug.LogError("提示预制体为空");
                return;
            }

            GameObject toolTipObj;
            // The tooltip is parented under toolTipFollowTarget when that is set, otherwise under
            // the target, and an existing ToolTip child is reused so repeated calls do not
            // duplicate it.
            if (toolTipFollowTarget == null)
            {
                if (target.transform.GetComponentInChildren<ToolTip>())
                {
                    toolTipObj = target.transform.GetComponentInChildren<ToolTip>().gameObject;
                }
                else
                {
                    toolTipObj = Instantiate(toolTipPre, target.transform);
                }
            }
            else
            {
                if (toolTipFollowTarget.transform.GetComponentInChildren<ToolTip>())
                {
                    toolTipObj = toolTipFollowTarget.transform.GetComponentInChildren<ToolTip>().gameObject;
                }
                else
                {
                    toolTipObj = Instantiate(toolTipPre, toolTipFollowTarget.transform);
                }
            }
            
            //延迟获取才能保证toolTip赋值成功，不然会弹出空
            await UniTask.Delay(TimeSpan.FromSeconds(0.1f), ignoreTimeScale: false);
            
            
            // These paths must exist in the tooltip prefab; Find returns null otherwise, and
            // setting the scale or position then throws.
            toolTipObj.transform.Find("Pivot/ContentParent/TipBackground").localScale = new Vector3(0.114185f, 0.02497678f, 1f);
            
            
            toolTipObj.transform.Find("Pivot/ContentParent/").localPosition = new Vector3(0,-0.1f,0);
            
            
            if (toolTipObj == null)
            {
                Debug.LogError("提示未正确实例化为空");
                return;
            }

            var toolTip = toolTipObj.GetComponent<ToolTip>();
            var toolTipConnector = toolTipObj.GetComponent<ToolTipConnector>();
            // The connector anchors to the same object the tooltip was parented under.
            if (toolTipFollowTarget == null)
            {
                toolTipConnector.Target = target;
            }
            else
            {
                toolTipConnector.Target = toolTipFollowTarget;
            }

            toolTip.ToolTipText = content;
            if (!toolTipObj.GetComponent<EntityItem>())
            {
                toolTipObj.AddComponent<EntityItem>();
            }

            // The object name and the entity name are set to the same string, so the tooltip can
            // be addressed by that name as an entity.
            toolTipObj.name = toolTipEntityName;
            toolTipObj.GetComponent<EntityItem>().entityName = toolTipEntityName;
        }
    }

    public override void StartComponent()
    {
        
    }

    public override void EndComponent()
    {

    }
    
    
    /// <summary>
    /// Moves target to the average world position of obj: items at (0,0,0) and (2,4,0) place it at
    /// (1,2,0). An empty list divides zero by zero and gives NaN coordinates.
    /// </summary>
    public void Center(List<Transform> obj,Transform target)
    {
        Vector3 centerVector3 = Vector3.zero;
      
        foreach (var item in obj)
        {
            centerVector3 += item.position;
        }

        target.transform.position = centerVector3 / obj.Count;
    }
}
