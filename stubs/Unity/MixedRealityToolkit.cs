// Stand-in for the Mixed Reality Toolkit (Microsoft.MixedReality.Toolkit and its .UI, .Input, .Utilities,
// .Utilities.Solvers namespaces): buttons with their receivers and events, hand menus, outlines, bounding
// boxes, tooltips and the toolkit's profile switches. The Player's commands raise the input events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Microsoft.MixedReality.Toolkit
{
    public class MixedRealityToolkitConfigurationProfile
    {
        public bool DiagnosticsSystemEnabled { get; private set; } = true;
        public bool SpatialAwarenessSystemEnabled { get; private set; } = true;

        public void SetDiagnosticsSystemEnabled(bool enabled)
        {
            DiagnosticsSystemEnabled = enabled;
        }

        public void SetSpatialAwarenessSystemEnabled(bool enabled)
        {
            SpatialAwarenessSystemEnabled = enabled;
        }

        public override string ToString()
        {
            return "Diagnostics " + DiagnosticsSystemEnabled + ", SpatialAwareness " + SpatialAwarenessSystemEnabled;
        }
    }

    public class MixedRealityToolkit : MonoBehaviour
    {
        public MixedRealityToolkitConfigurationProfile ActiveProfile { get; } = new MixedRealityToolkitConfigurationProfile();
    }
}

namespace Microsoft.MixedReality.Toolkit.UI
{
    public abstract class ReceiverBase
    {
    }

    public class InteractableOnFocusReceiver : ReceiverBase
    {
        public UnityEvent OnFocusOn { get; } = new UnityEvent();
        public UnityEvent OnFocusOff { get; } = new UnityEvent();
    }

    public class InteractableOnPressReceiver : ReceiverBase
    {
        public UnityEvent OnPress { get; } = new UnityEvent();
        public UnityEvent OnRelease { get; } = new UnityEvent();
    }

    public class InteractableOnTouchReceiver : ReceiverBase
    {
        public UnityEvent OnTouchStart { get; } = new UnityEvent();
    }

    public class InteractableEvent
    {
        private ReceiverBase receiver;

        public Type ReceiverType { get; set; }

        // Made from ReceiverType when first read.
        public ReceiverBase Receiver => receiver ??= ReceiverType == null ? null : (ReceiverBase)Activator.CreateInstance(ReceiverType);

        public override string ToString()
        {
            return ReceiverType?.Name;
        }
    }

    public class Interactable : MonoBehaviour
    {
        public bool HasFocus { get; private set; }
        public UnityEvent OnClick { get; } = new UnityEvent();

        // As the pressable button prefab comes: a focus receiver at [0] and a press receiver at [1].
        public List<InteractableEvent> InteractableEvents { get; } = new List<InteractableEvent>
        {
            new InteractableEvent { ReceiverType = typeof(InteractableOnFocusReceiver) },
            new InteractableEvent { ReceiverType = typeof(InteractableOnPressReceiver) }
        };

        private IEnumerable<T> Receivers<T>()
        {
            return InteractableEvents.Select(e => e.Receiver).OfType<T>().ToList();
        }

        public void Focus(bool focus)
        {
            HasFocus = focus;
            foreach (var receiver in Receivers<InteractableOnFocusReceiver>()) (focus ? receiver.OnFocusOn : receiver.OnFocusOff).Invoke();
        }

        public void Press(bool down)
        {
            foreach (var receiver in Receivers<InteractableOnPressReceiver>()) (down ? receiver.OnPress : receiver.OnRelease).Invoke();
            if (!down) OnClick.Invoke();
        }

        public void Touch()
        {
            foreach (var receiver in Receivers<InteractableOnTouchReceiver>()) receiver.OnTouchStart.Invoke();
        }
    }

    public class PressableButtonHoloLens2 : MonoBehaviour
    {
        /// <summary>
        /// Nothing here sets IsTouching, so it stays false, whereas in MRTK it is true while a
        /// finger touches the button.
        /// </summary>
        public bool IsTouching { get; private set; }
        public UnityEvent ButtonPressed { get; } = new UnityEvent();
        public UnityEvent ButtonReleased { get; } = new UnityEvent();
    }

    /// <summary>
    /// Only holds its settings: no box, handles or wireframe are built or shown, unlike MRTK's
    /// BoundingBox, which generates them around its target.
    /// </summary>
    public class BoundingBox : MonoBehaviour
    {
        public GameObject Target { get; set; }
        public BoxCollider BoundsOverride { get; set; }
        public Material BoxMaterial { get; set; }
        public Material BoxGrabbedMaterial { get; set; }
        public Material WireframeMaterial { get; set; }
        public Material HandleMaterial { get; set; }
        public Material HandleGrabbedMaterial { get; set; }
        public float ScaleHandleSize { get; set; } = 0.016f;
        public float RotationHandleSize { get; set; } = 0.016f;
        public bool ShowScaleHandles { get; set; } = true;
        public bool ShowRotationHandleForX { get; set; } = true;
        public bool ShowRotationHandleForY { get; set; } = true;
        public bool ShowRotationHandleForZ { get; set; } = true;
    }

    public class ObjectManipulator : MonoBehaviour
    {
        public Transform HostTransform { get; set; }
    }

    public class ToolTip : MonoBehaviour
    {
        public string ToolTipText { get; set; }
    }

    public class ToolTipConnector : MonoBehaviour
    {
        public GameObject Target { get; set; }
    }
}

namespace Microsoft.MixedReality.Toolkit.Input
{
    public class NearInteractionTouchableVolume : MonoBehaviour
    {
    }
}

namespace Microsoft.MixedReality.Toolkit.Utilities
{
    /// <summary>
    /// Only stores the width; no outline is drawn, unlike MRTK.
    /// </summary>
    public class MeshOutline : MonoBehaviour
    {
        public float OutlineWidth { get; set; } = 0.01f;
    }
}

namespace Microsoft.MixedReality.Toolkit.Utilities.Solvers
{
    /// <summary>
    /// Empty here, so the object never moves, whereas MRTK's Follow solver keeps its object placed
    /// in front of the user's view.
    /// </summary>
    public class Follow : MonoBehaviour
    {
    }

    public class HandConstraintPalmUp : MonoBehaviour
    {
        public UnityEvent OnFirstHandDetected { get; } = new UnityEvent();
        public UnityEvent OnLastHandLost { get; } = new UnityEvent();
    }
}
