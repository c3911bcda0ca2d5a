// The scene table and the prefabs: per scene, the plainest list of what the scripts look up, in the order the
// scene components start (Unity's scenes and prefabs are not rebuilt: no art, no layout).
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.MixedReality.Toolkit;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using UnityEngine;
using UnityEngine.UI;
using VallezaFramework;

/// <summary>
/// Register only records builders and prefabs. Each scene's builder runs later, every time that
/// scene loads.
/// </summary>
public static class Scenes
{
    // The plant model of the module scene being built: its parts are hidden with it until the code is scanned.
    private static GameObject env;
    /// <summary>
    /// Used twice in Module5: each name becomes a touchable object, and the whole list goes to
    /// SafetyHazardCheckSceneComponent, which is given RandomCount 4 of these 7.
    /// </summary>
    private static readonly string[] Hazards = { "pPlane2", "aq_zx2", "aq_fyt", "zks_anq_shui", "sph", "aq_dnq", "zks_nei_mhj_mhq3" };

    public static void Register()
    {
        // Every scene passes through Scene, so the toolkit and button audio always exist before
        // the scene's own objects.
        Scene("GameStart", () => Add<LoadFistSceneAssetBundleSceneComponent>());
        Scene("SelectModel", () =>
        {
            Add<AccountLocalLoadSceneComponent>();
            Add<ShowSelectViewSceneComponent>();
        });
        // The second argument is the ground component type that ModuleScene attaches to the
        // "Ground" object.
        ModuleScene("Module2", typeof(GroundEntityItem), () =>
        {
            Add<Module2HandMenuSceneComponent>();
            Add<Module2SceneComponent>();
            // Arguments are accident index, accident name and maximum score. For example, Module2
            // gets index 4 and a maximum of 32.
            Submit<Module2SubmitSceneComponent>(4, "巡检表一", 32);
        });
        ModuleScene("Module3", typeof(Module3GroundEntityItem), () =>
        {
            Add<Module3HandMenuSceneComponent>();
            Add<Module3SceneComponent>();
            Submit<Module3SubmitSceneComponent>(5, "巡检表二", 18);
        });
        ModuleScene("Module4", typeof(Module4GroundEntityItem), () =>
        {
            Add<Module4HandMenuSceneComponent>();
            Add<Module4SceneComponent>();
            Submit<Module4SubmitSceneComponent>(6, "巡检表三", 10);
        });
        ModuleScene("Module5", typeof(Module5GroundEntityItem), () =>
        {
            // The hazard objects are built before the module's scene components are added.
            foreach (var hazard in Hazards) Touchable(hazard, typeof(BoundingBox), typeof(MeshOutline), typeof(BoxCollider));
            Add<Module5HandMenuSceneComponent>();
            Add<Module5SceneComponent>();
            Submit<Module5SubmitSceneComponent>(7, "安全隐患排查", 20);
            // PlayerPosSceneComponent was already added by ModuleScene before build runs, so
            // FindObjectOfType finds it.
            Set(UnityEngine.Object.FindObjectOfType<PlayerPosSceneComponent>(), "isOpen", true);
            var check = Add<SafetyHazardCheckSceneComponent>();
            // A new list is made, so the component does not hold the static array itself.
            check.SafetyHazardCheckEntityName = new List<string>(Hazards);
            check.RandomCount = 4;
            ButtonAdaptation();
        });
        ModuleScene("MeterFailureIncident", typeof(GroundEntityItem), () =>
        {
            // The outline is created and switched off at once.
            Entity("xsq", env, typeof(MeshOutline)).GetComponent<MeshOutline>().enabled = false;
            Add<MeterFailureIncidentHandMenuSceneComponent>();
            Add<MeterFailureIncidentSceneComponent>();
            Submit<MeterFailureIncidentSubmitSceneComponent>(1, "仪表失灵事故", 5);
        });
        ModuleScene("CentrifugalPumpCatchFire", typeof(GroundEntityItem), () =>
        {
            // Both fire effect entities start hidden.
            Entity("tx2", env, typeof(ParticleSystem)).SetActive(false);
            Entity("tx8", env, typeof(ParticleSystem)).SetActive(false);
            Touchable("worker_miehuo").SetActive(false);
            Touchable("FireExtinguisher", typeof(MeshOutline), typeof(BoundingBox));
            Touchable("dop_fm_kg2_2", typeof(MeshOutline), typeof(BoundingBox));
            Touchable("dop_dj5_1", typeof(MeshOutline), typeof(BoundingBox));
            // Passed as 3f because FieldInfo.SetValue needs the field's exact type; an int for a
            // float field throws ArgumentException.
            Set(Add<CentrifugalPumpCatchFireStartSceneComponent>(), "fireDuration", 3f);
            Submit<CentrifugalPumpCatchFireSubmitSceneComponent>(2, "离心泵着火事故", 5);
            Add<ParticleSystemSceneComponent>();
        });
        ModuleScene("FlangeLeak", typeof(GroundEntityItem), () =>
        {
            Entity("jxfaq_effect", env);
            Touchable("dop_fm_kg1_2", typeof(MeshOutline), typeof(BoundingBox));
            Set(Add<FlangeLeakSceneComponent>(), "valveCloseDuration", 1f);
            Submit<FlangeLeakSubmitSceneComponent>(3, "法兰泄漏事故", 5);
        });
        // Prefabs are registered once here, at Register time, not on each scene load.
        Prefabs();
    }

    private static void Scene(string name, Action build)
    {
        // The builder runs on each load of the scene, so objects are rebuilt fresh every time.
        SceneLoadFrameComponent.RegisterScene(name, () =>
        {
            // The toolkit object is created before anything else in the scene.
            var toolkit = new GameObject("MixedRealityToolkit");
            toolkit.AddComponent<MixedRealityToolkit>();
            toolkit.AddComponent<MixedRealityToolkitTools>();
            var audio = Add<ButtonAudioSceneComponent>();
            audio.MRTK_ButtonPress = new AudioClip("MRTK_ButtonPress");
            audio.MRTK_ButtonUnpress = new AudioClip("MRTK_ButtonUnpress");
            build();
        });
    }

    // What every module scene holds first: the plant model, the QR code, the hand menu, the wearer and the ground.
    private static void ModuleScene(string name, Type ground, Action build)
    {
        Scene(name, () =>
        {
            // env is set first because the entities below and Touchable parent themselves under
            // it. Touchable therefore works only inside a module scene's build.
            env = Entity("Env", null);
            Entity("Other", env);
            Entity("EnvMove", null);
            Entity("QRCode", null, typeof(QRCodeAddToEntity));
            Entity("HandMenu", null, typeof(HandConstraintPalmUp));
            Entity("HandMenuCanvas", null);
            // The camera stands at a height of 1.6.
            Entity("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 1.6f, 0);
            Entity("PlayerPos", null);
            // Ground is a plain object without EntityItem, parented under env with the module's
            // own ground type.
            var groundObject = new GameObject("Ground");
            groundObject.transform.SetParent(env.transform, false);
            groundObject.AddComponent(ground);
            groundObject.AddComponent<MeshOutline>();
            groundObject.AddComponent<BoxCollider>();
            Entity("EnvCanvas", null);
            Entity("CanvasPos", env);
            Add<ScanQRCodeSceneComponent>();
            // The start component is given the view name "QRCodeTips".
            Add<GameStartInitSceneComponent>().viewType = "QRCodeTips";
            Add<EnvMoveSceneComponent>();
            Add<HandMenuSceneComponent>();
            Add<PlayerPosSceneComponent>();
            Add<GroundRangeRegionSceneComponent>();
            Add<BoundingBoxSceneComponent>();
            Add<MeshOutlineSceneComponent>().outlineWidth = 0.005f;
            var canvas = Add<CanvasMoveEnvPosSceneComponent>();
            canvas.posOffset = new Vector3(0, 0.3f, 0.5f);
            canvas.rotOffset = new Vector3(0, 180, 0);
            canvas.scaleOffset = new Vector3(0.001f, 0.001f, 0.001f);
            // The module's own objects come after this shared setup, so its components start after
            // the shared ones.
            build();
        });
    }

    // The tool objects of ButtonAdaptationSceneComponent, in Module5.
    private static void ButtonAdaptation()
    {
        var button = Entity("AdaptButton", null, typeof(Interactable));
        // Creates three named children under the button.
        foreach (var child in new[] { "SeeItSayItLabel", "BackPlate", "IconAndText" }) new GameObject(child).transform.SetParent(button.transform, false);
        var image = Entity("AdaptImage", null, typeof(Image)).GetComponent<Image>();
        // Gives the image a 64 by 32 rect.
        image.rectTransform.rect = new Rect(0, 0, 64, 32);
        var adaptation = Add<ButtonAdaptationSceneComponent>();
        adaptation.interactable = button.GetComponent<Interactable>();
        adaptation.image = image;
        adaptation.target = Entity("AdaptTarget", null, typeof(BoxCollider));
        adaptation.isToolTip = true;
        adaptation.toolTipEntityName = "AdaptTip";
        adaptation.content = "巡检点";
        using (Engine.Prefab())
        {
            adaptation.toolTipPre = new GameObject("ToolTip");
            adaptation.toolTipPre.AddComponent<ToolTip>();
            adaptation.toolTipPre.AddComponent<ToolTipConnector>();
            // Nests Pivot, then ContentParent, then TipBackground under the tooltip template.
            Child(Child(Child(adaptation.toolTipPre, "Pivot"), "ContentParent"), "TipBackground");
        }
    }

    // Views whose prefab holds more than BindUi can make blank.
    private static void Prefabs()
    {
        using (Engine.Prefab())
        {
            var accountSelect = Prefab<AccountSelect>();
            var item = new GameObject("AccountSelectItem");
            item.AddComponent<AccountSelectItem>();
            // AccountSelect gets its item template through its "AccountSelectItemPre" field.
            Set(accountSelect.GetComponent<AccountSelect>(), "AccountSelectItemPre", item);
            // Creates 5 items, Item0 to Item4, under SelectModuleItemList.
            Items<SelectModuleItem>(Prefab<SelectModule>(), "SelectModuleItemList", 5);
            Items<SelectIncidentItem>(Prefab<SelectIncident>(), "SelectIncidentItemList", 3);
            var table1 = Child(Prefab<InspectionTable1>(), "Follow");
            // Table one gets 14 + 16 + 2 = 32 items, matching Module2's maximum score of 32. Table
            // two gets 10 + 8 = 18, matching Module3's 18. Table three gets 2 + 4 + 4 = 10,
            // matching Module4's 10.
            Items<InspectionTable1Item>(table1, "TankArea", 14, i => i._itemType = InspectionTable1ItemType.TankArea);
            Items<InspectionTable1Item>(table1, "PumpingArea", 16, i => i._itemType = InspectionTable1ItemType.PumpingArea);
            Items<InspectionTable1Item>(table1, "DCS", 2, i => i._itemType = InspectionTable1ItemType.DCS);
            var table2 = Child(Prefab<InspectionTable2>(), "Follow");
            Items<InspectionTable2Item>(table2, "AcidificationArea", 10, i => i._itemType = InspectionTable2ItemType.AcidificationArea);
            Items<InspectionTable2Item>(table2, "CoolingSystem", 8, i => i._itemType = InspectionTable2ItemType.CoolingSystem);
            var table3 = Child(Prefab<InspectionTable3>(), "Follow");
            Items<InspectionTable3Item>(table3, "ExtractingVinegar", 2, i => i._itemType = InspectionTable3ItemType.ExtractingVinegar);
            Items<InspectionTable3Item>(table3, "MedicinalWaterWash", 4, i => i._itemType = InspectionTable3ItemType.MedicinalWaterWash);
            Items<InspectionTable3Item>(table3, "SteamDrying", 4, i => i._itemType = InspectionTable3ItemType.SteamDrying);
            foreach (var countdown in new[] { typeof(Module2Countdown), typeof(Module3Countdown), typeof(Module4Countdown), typeof(Module5Countdown),
                         typeof(MeterFailureIncidentCountdown), typeof(CentrifugalPumpCatchFireCountdown), typeof(FlangeLeakCountdown) })
            {
                // Passed as the int 300, while underRepairTime below is passed as the float 3f,
                // because SetValue needs each field's exact type.
                Set(Prefab(countdown).GetComponent(countdown), "countdown", 300);
            }
            foreach (var repair in new[] { typeof(MeterFailureIncidentUnderRepair), typeof(CentrifugalPumpCatchFireUnderRepair), typeof(FlangeLeakUnderRepair) })
            {
                Set(Prefab(repair).GetComponent(repair), "underRepairTime", 3f);
            }
        }
    }

    private static GameObject Prefab<T>() where T : BaseWindow
    {
        return Prefab(typeof(T));
    }

    private static GameObject Prefab(Type view)
    {
        var root = new GameObject(view.Name);
        root.AddComponent(view);
        // The root carries the view component and is registered with ViewFrameComponent as that
        // view's prefab.
        ViewFrameComponent.RegisterPrefab(view, root);
        return root;
    }

    private static void Items<T>(GameObject parent, string list, int count, Action<T> setup = null) where T : ChildBaseWindow
    {
        var listObject = Child(parent, list);
        for (int i = 0; i < count; i++)
        {
            // Items are named Item0 to Item(count-1). setup runs on each new component, for
            // example to set its _itemType.
            var item = Child(listObject, "Item" + i).AddComponent<T>();
            setup?.Invoke(item);
        }
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static T Add<T>() where T : Component
    {
        // Each component gets its own new GameObject, named after the component type.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    private static void Submit<T>(int accidentIndex, string accidentName, int maxScore) where T : Component
    {
        var submit = Add<T>();
        // Set works through reflection, so these fields may be non-public, but each value must
        // have the field's exact type.
        Set(submit, "accidentIndex", accidentIndex);
        Set(submit, "accidentName", accidentName);
        Set(submit, "maxScore", maxScore);
    }

    private static GameObject Entity(string name, GameObject parent, params Type[] components)
    {
        var entity = new GameObject(name);
        // With a null parent, the entity stays at the root.
        if (parent) entity.transform.SetParent(parent.transform, false);
        // EntityItem is added before the extra components, in the order given.
        entity.AddComponent<EntityItem>();
        foreach (var component in components) entity.AddComponent(component);
        return entity;
    }

    // A 3D object of the plant that the wearer touches: one touch receiver, as Assemble sets it up; outlines and
    // bounding boxes start off.
    private static GameObject Touchable(string name, params Type[] components)
    {
        var entity = Entity(name, env, components);
        var interactable = entity.AddComponent<Interactable>();
        // Clears the events, then leaves exactly one, whose receiver is the touch receiver.
        interactable.InteractableEvents.Clear();
        interactable.InteractableEvents.Add(new InteractableEvent { ReceiverType = typeof(InteractableOnTouchReceiver) });
        var outline = entity.GetComponent<MeshOutline>();
        var box = entity.GetComponent<BoundingBox>();
        // The outline and bounding box are switched off only if the components were given.
        if (outline) outline.enabled = false;
        if (box) box.enabled = false;
        return entity;
    }

    private static void Set(object target, string field, object value)
    {
        // A field name that does not exist makes GetField return null, and the SetValue call then
        // throws NullReferenceException while the scene is being built.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
