/*
 * Static helpers that wire callbacks onto MRTK buttons. They assume a fixed InteractableEvents
 * layout: for the 2D pair, index 0 is a focus receiver and index 1 is a press receiver; for the 3D
 * pair, index 0 is a touch receiver, as ButtonAdaptationSceneComponent.Assemble creates. Each
 * non-null callback replaces every listener already on its event, and a null callback leaves that
 * event untouched. Press and release are also wired to the optional PressableButtonHoloLens2, so
 * one action can fire from both sources. An inactive object is activated for the duration and then
 * deactivated again.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;

public class MRTKButtonListener
{
    public static  void AddListener(Interactable interactable,
        PressableButtonHoloLens2 pressableButtonHoloLens2,
        UnityAction OnEnter, UnityAction OnExit, UnityAction OnPressed, UnityAction OnRelease)
    {
        // Records the state so the object is deactivated again at the end, leaving its visible
        // state as the caller set it.
        var isActive = interactable.gameObject.activeSelf;
        //未激活时先激活以便注册事件
        if (!isActive)
        {
            interactable.gameObject.SetActive(true);
        }
        
        // RemoveAllListeners before AddListener keeps repeated Init calls from stacking duplicate
        // handlers.
        if (OnEnter != null)
        {
            ((InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver).OnFocusOn
                .RemoveAllListeners();

            ((InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver).OnFocusOn
                .AddListener(OnEnter);
        }

        if (OnExit != null)
        {
            ((InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver).OnFocusOff
                .RemoveAllListeners();

            ((InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver).OnFocusOff
                .AddListener(OnExit);
        }

        if (OnPressed!= null)
        {
            ((InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver)
                .OnPress.RemoveAllListeners();
            
            ((InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver)
                .OnPress.AddListener(OnPressed);
        }

        if (OnRelease != null)
        {
            ((InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver)
                .OnRelease.RemoveAllListeners();

            ((InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver)
                .OnRelease.AddListener(OnRelease);
        }


        // The same press and release actions go to the HoloLens 2 pressable button as well as the
        // Interactable receivers.
        if (pressableButtonHoloLens2 != null)
        {
            if (OnPressed != null)
            {
                pressableButtonHoloLens2.ButtonPressed.RemoveAllListeners();

                pressableButtonHoloLens2.ButtonPressed.AddListener(OnPressed);
            }

            if (OnRelease != null)
            {
                pressableButtonHoloLens2.ButtonReleased.RemoveAllListeners();

                pressableButtonHoloLens2.ButtonReleased.AddListener(OnRelease);
            }
        }

        if (!isActive)
        {
            interactable.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The action arguments act only as flags: each non-null one clears all listeners on its event,
    /// not just that action.
    /// </summary>
    public static void RemoveListener(Interactable interactable,
        PressableButtonHoloLens2 pressableButtonHoloLens2,
        UnityAction OnEnter, UnityAction OnExit, UnityAction OnPressed, UnityAction OnRelease)
    {
        var isActive = interactable.gameObject.activeSelf;
        //未激活时先激活以便移除事件
        if (!isActive)
        {
            interactable.gameObject.SetActive(true);
        }

        if (OnEnter != null)
        {
            ((InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver).OnFocusOn
                .RemoveAllListeners();
        }

        if (OnExit != null)
        {
            ((InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver).OnFocusOff
                .RemoveAllListeners();
        }

        if (OnPressed != null)
        {
            ((InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver)
                .OnPress.RemoveAllListeners();
        }

        if (OnRelease != null)
        {
            ((InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver)
                .OnRelease.RemoveAllListeners();
        }


        if (pressableButtonHoloLens2 != null)
        {
            if (OnPressed != null)
            {
                pressableButtonHoloLens2.ButtonPressed.RemoveAllListeners();
            }

            if (OnRelease != null)
            {
                pressableButtonHoloLens2.ButtonReleased.RemoveAllListeners();
            }
        }

        if (!isActive)
        {
            interactable.gameObject.SetActive(false);
        }
    }

    //3D按钮通用
    public static void Add3DListener(Interactable interactable,UnityAction OnPressed)
    {
        // Click and touch start both invoke OnPressed, so one physical touch may trigger it
        // through both paths.
        interactable.OnClick.RemoveAllListeners();
        interactable.OnClick.AddListener(OnPressed);
        ((InteractableOnTouchReceiver)interactable.InteractableEvents[0].Receiver).OnTouchStart.RemoveAllListeners();
        ((InteractableOnTouchReceiver)interactable.InteractableEvents[0].Receiver).OnTouchStart.AddListener(OnPressed);
    }
    
    public static void Remove3DListener(Interactable interactable)
    {
        interactable.OnClick.RemoveAllListeners();
        ((InteractableOnTouchReceiver)interactable.InteractableEvents[0].Receiver).OnTouchStart.RemoveAllListeners();
    }
}
