/*
 * Tests behaviour shared by the module scenes. The first scan starts the module and places the
 * plant root, Env, at the scanned code. Fine tuning moves and turns Env and saves the result to
 * Module2EnvMove.json in the device storage for the next visit. In practice mode the marked-area
 * view shows while the wearer is off the Ground. In assessment mode a refused upload is logged and
 * retried in every module. Pos is the path prefix of the position controls in the EnvMove panel.
 */
using System.IO;
using Xunit;

public class ModuleSceneTests
{
    private const string Pos = "EnvMove/Follow/Group/Pos/";

    [Fact]
    public void TheFirstScanStartsTheModuleAndPlacesThePlantAtTheCode()
    {
        using var app = new App();
        app.Open("PracticeMode", 1);
        Assert.StartsWith("Env: active False", app.Run("inspect Env"));
        // Before the scan Env is inactive and the fine tuning button is hidden.
        Assert.StartsWith("Module2HandMenu/DeviceFineTuning is not shown", app.Run("press Module2HandMenu/DeviceFineTuning"));
        var screen = app.Run("scan plant");
        Assert.DoesNotContain("[QRCodeTips]", screen);
        Assert.Contains("[Module2AlreadyKnown]", screen);
        Assert.Contains("♪ 语音播放10", screen);
        Assert.StartsWith("Env: active True, parent -, children [Other, Ground, CanvasPos]\n  position (0.5, 0, 2)", app.Run("inspect Env"));
        // Palm up shows the EnvMove panel and palm down hides it again.
        Assert.StartsWith("EnvMove: active True", app.Run("palm up", "inspect EnvMove"));
        Assert.StartsWith("EnvMove: active False", app.Run("palm down", "inspect EnvMove"));
    }

    [Fact]
    public void FineTuningMovesThePlantByTheStepAndIsSavedForTheNextVisit()
    {
        using var app = new App();
        app.Open("PracticeMode", 1);
        app.Run("scan plant", "press Module2HandMenu/DeviceFineTuning");
        // Each press of MoveXValueAdd adds 0.01, so Env moves from x 0.5 to 0.51.
        Assert.Contains("  Follow/Group/Pos/MoveXValue: 0.01\n", app.Run("press " + Pos + "MoveXValueAdd"));
        app.Run("press EnvMove/Follow/Coefficient/CoefficientGroup/Coefficient3/Coefficient3");
        // With Coefficient3 chosen, holding RotYValueAdd for 2 raises RotY to 3 degrees.
        Assert.Contains("  Follow/Group/Rot/RotYValue: 3\n", app.Run("hold EnvMove/Follow/Group/Rot/RotYValueAdd 2"));
        Assert.Contains("position (0.51, 0, 2), euler angles (0, 3, 0)", app.Run("inspect Env"));
        Assert.StartsWith("Other: active False", app.Run("press EnvMove/Follow/Env/Hide/Hide", "inspect Other"));
        // Close hides the panel; the values are written to the file when the scene is left.
        Assert.DoesNotContain("[EnvMove]", app.Run("press EnvMove/Follow/Close"));
        app.Run("press Module2HandMenu/Return", "wait 1");
        // A rotation of 3 degrees is saved as roty 30000, a factor of 10000.
        Assert.Contains("\"roty\":30000", File.ReadAllText(Path.Combine(app.Storage, "Module2EnvMove.json")));
        // Reopening module item 1 and scanning reloads the saved position, rotation and hidden
        // Other.
        app.Run("press SelectModule/SelectModuleItemList/Item1/Event", "wait 1", "scan plant");
        Assert.Contains("position (0.51, 0, 2), euler angles (0, 3, 0)", app.Run("inspect Env"));
        Assert.StartsWith("Other: active False", app.Run("inspect Other"));
    }

    [Fact]
    public void InPracticeTheMarkedAreaViewShowsOffTheGroundOnceTheCheckIsOpen()
    {
        using var app = new App();
        app.Open("PracticeMode", 1);
        const string View = "[PleaseConductAnInspectionWithinTheDesignatedArea]";
        // The view stays hidden until the already-known dialog is dismissed; after that, standing
        // on Ground hides it and leaving Ground shows it.
        Assert.DoesNotContain(View, app.Run("scan plant"));
        Assert.Contains(View, app.Run("press Module2AlreadyKnown/DialogSmall/AlreadyKnown"));
        Assert.DoesNotContain(View, app.Run("enter Ground"));
        Assert.Contains(View, app.Run("leave Ground"));
        using var hunt = new App();
        hunt.Open("PracticeMode", 4);
        // The hunt has no already-known dialog, so the view shows right after the scan.
        Assert.Contains(View, hunt.Run("scan plant", "leave Ground"));
        Assert.DoesNotContain(View, hunt.Run("enter Ground"));
        // Touching every name covers the four shown hazards, so the hunt finishes, and the view no
        // longer shows off the ground.
        foreach (var hazard in HuntTests.Hazards) hunt.Run("touch " + hazard, "wait 1");
        var screen = hunt.Run("leave Ground");
        Assert.StartsWith("== Module5\n", screen);
        Assert.Contains("[SafetyHazardCheckFinished]", screen);
        Assert.DoesNotContain(View, screen);
    }

    [Fact]
    public void InAssessmentTheMarkedAreaViewNeverShows()
    {
        using var app = new App();
        app.Open("AssessmentMode", 1);
        var screen = app.Run("scan plant", "press Module2AlreadyKnown/DialogSmall/AlreadyKnown", "leave Ground");
        Assert.Contains("[Module2Countdown]", screen);
        Assert.DoesNotContain("[PleaseConductAnInspectionWithinTheDesignatedArea]", screen);
    }

    [Fact]
    public void InAssessmentARefusedUploadIsLoggedAndRetriedOnceASecondInEveryModule()
    {
        // Each tuple gives the scene name, the module list item and the incident, where -1 means
        // the module has no incident list.
        var modules = new[] { ("Module2", 1, -1), ("Module3", 2, -1), ("Module4", 3, -1), ("Module5", 4, -1),
            ("MeterFailureIncident", 0, 0), ("CentrifugalPumpCatchFire", 0, 1), ("FlangeLeak", 0, 2) };
        foreach (var (module, item, incident) in modules)
        {
            using var app = new App();
            app.Open("AssessmentMode", item, incident);
            app.Run("scan plant");
            // Only the inspection tables, items 1 to 3, have an already-known dialog to dismiss
            // before their countdown runs.
            if (incident < 0 && item < 4) app.Run($"press {module}AlreadyKnown/DialogSmall/AlreadyKnown");
            // With the platform stopped the return's submission is refused, and over two seconds
            // the failure text appears twice on the screen, once a second.
            app.Platform.Dispose();
            app.Run($"press {module}HandMenu/Return");
            var screen = app.Run("wait 2");
            Assert.Contains($"[{module}SubmitScore]", screen);
            Assert.Equal(2, screen.Split("上传失败").Length - 1);
        }
    }
}
