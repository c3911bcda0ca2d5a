/*
 * Plays the three incident drills that open from module list item 0, each started by scanning the
 * plant, and checks the effects, dialogs and the step the platform receives. AssertStep expects
 * exactly one uploaded step whose step score and total are both 5, with the given step number and
 * description. In assessment mode the tests act on the plant and wait for the score dialog. In
 * practice mode nothing is uploaded, and the drill ends in a completed view that returns to the
 * incident list.
 */
using Xunit;

public class DrillTests
{
    private static void AssertStep(App app, string stepNum, string stepDesc)
    {
        var step = Assert.Single(app.Platform.Steps);
        // Compares stepnum, stepscore, stepdesc and totalScore as strings in that order, so a
        // drill with full marks reads as 5 of 5.
        Assert.Equal(new[] { stepNum, "5", stepDesc, "5" }, new[] { step["stepnum"], step["stepscore"], step["stepdesc"], step["totalScore"] });
    }

    [Fact]
    public void MeterFailureInAssessmentIsReportedRepairedAndScored()
    {
        using var app = new App();
        // Incident 0 is the meter failure drill; the later tests open incident 1 for the pump fire
        // and incident 2 for the flange leak.
        app.Open("AssessmentMode", 0, 0);
        var screen = app.Run("scan plant");
        // The scan starts the drill: the alarm loops in the background and the countdown shows.
        Assert.Contains("♪ 警报 (background, looping)", screen);
        Assert.Contains("[MeterFailureIncidentCountdown]", screen);
        Assert.Contains("MeterFailureIncidentUnderRepair]\n  Content: 抢修中", app.Run("press MeterFailureIncidentReport/Report"));
        // Four seconds after the report the repair finishes, the score dialog shows 5 of 5 and the
        // step is uploaded.
        Assert.Contains("[MeterFailureIncidentScore]\n  Score: 5/5\n", app.Run("wait 4"));
        AssertStep(app, "1", "仪表失灵事故");
    }

    [Fact]
    public void MeterFailureInPracticeOutlinesTheMeterAndEndsInTheCompletedView()
    {
        using var app = new App();
        app.Open("PracticeMode", 0, 0);
        app.Run("scan plant");
        // In practice the meter is outlined while the incident runs, and the outline is switched
        // off once the drill completes.
        Assert.Contains("MeshOutline: OutlineWidth 0.005, enabled True", app.Run("inspect xsq"));
        app.Run("press MeterFailureIncidentReport/Report", "wait 4");
        Assert.Contains("[MeterFailureIncidentProcessingCompleted]\n  Content: 仪表失灵事故处理完毕，返回主界面", app.Screen);
        Assert.Contains("MeshOutline: OutlineWidth 0.005, enabled False", app.Run("inspect xsq"));
        var screen = app.Run("press MeterFailureIncidentProcessingCompleted/Return", "wait 1");
        Assert.StartsWith("== SelectModel", screen);
        Assert.Contains("[SelectIncident]", screen);
        Assert.Empty(app.Platform.Steps);
    }

    [Fact]
    public void CentrifugalPumpFireInAssessmentIsPutOutTheValveTurnedTheMotorStoppedAndScored()
    {
        using var app = new App();
        app.Open("AssessmentMode", 0, 1);
        // tx2 is hidden until the scan starts the fire, and it stays shown until the extinguisher
        // is touched and three seconds pass.
        Assert.StartsWith("tx2: active False", app.Run("inspect tx2"));
        Assert.Contains("[CentrifugalPumpCatchFireCountdown]", app.Run("scan plant"));
        Assert.StartsWith("tx2: active True", app.Run("inspect tx2"));
        app.Run("touch FireExtinguisher", "wait 3");
        Assert.StartsWith("tx2: active False", app.Run("inspect tx2"));
        Assert.StartsWith("tx8: active True", app.Run("inspect tx8"));
        // Touching the valve turns it to -90 degrees about Y, and after a second tx8 is hidden and
        // the motor state dialog shows.
        Assert.Contains("[CentrifugalPumpCatchFireElectricalMachineryState]", app.Run("touch dop_fm_kg2_2", "wait 1"));
        Assert.Contains("euler angles (0, -90, 0)", app.Run("inspect dop_fm_kg2_2"));
        Assert.StartsWith("tx8: active False", app.Run("inspect tx8"));
        // Touching the motor starts the repair, and four more seconds bring the score.
        Assert.Contains("[CentrifugalPumpCatchFireUnderRepair]", app.Run("touch dop_dj5_1"));
        Assert.Contains("[CentrifugalPumpCatchFireScore]\n  Follow/Score: 5/5\n", app.Run("wait 4"));
        AssertStep(app, "2", "离心泵着火事故");
    }

    [Fact]
    public void FlangeLeakInAssessmentClosesTheValveStopsTheLeakAndIsScored()
    {
        using var app = new App();
        app.Open("AssessmentMode", 0, 2);
        Assert.Contains("[FlangeLeakCountdown]", app.Run("scan plant"));
        app.Run("touch dop_fm_kg1_2", "wait 1");
        Assert.Contains("euler angles (0, 0, -90)", app.Run("inspect dop_fm_kg1_2"));
        Assert.StartsWith("jxfaq_effect: active False", app.Run("inspect jxfaq_effect"));
        Assert.Contains("[FlangeLeakScore]\n  Follow/Score: 5/5\n", app.Run("wait 4"));
        AssertStep(app, "3", "法兰泄漏事故");
    }

    [Fact]
    public void ADrillsCountdownSubmitsItsScoreByItselfAtZero()
    {
        using var app = new App();
        app.Open("AssessmentMode", 0, 2);
        // After 298.5 seconds the countdown has not reached zero, so nothing is uploaded yet; two
        // more seconds cross zero, and the score of 0 of 5 is then submitted without any action.
        app.Run("scan plant", "wait 298.5");
        Assert.Empty(app.Platform.Steps);
        Assert.Contains("[FlangeLeakScore]\n  Follow/Score: 0/5\n", app.Run("wait 2"));
        var step = Assert.Single(app.Platform.Steps);
        Assert.Equal("0", step["totalScore"]);
    }
}
