/*
 * Tests the three inspection tables, which open from module list items 1 to 3 as the scenes
 * Module2 to Module4, in assessment and practice mode. Started opens the module, scans, and
 * dismisses its already-known dialog; in assessment this starts a countdown from 05:00. Items are
 * picked by pressing their Event buttons. Submitted presses Submit, confirms, and waits 1.5
 * seconds for the result. AssertStep expects one uploaded step tied to the record id from login,
 * with the given step number, maximum and score, and a single platform printout that names that
 * record.
 */
using System.Collections.Generic;
using VallezaFramework;
using Xunit;

public class InspectionTests
{
    private static string Started(App app, string mode, int module)
    {
        app.Open(mode, module);
        // Module index n names its dialogs Module{n+1}, so module 1 gives Module2AlreadyKnown.
        return app.Run("scan plant", $"press Module{module + 1}AlreadyKnown/DialogSmall/AlreadyKnown");
    }

    private static string Submitted(App app, string table)
    {
        return app.Run($"press {table}/Follow/Submit", $"press {table}SubmitSure/DialogSmall/Sure", "wait 1.5");
    }

    private static void AssertStep(App app, string stepNum, string stepDesc, string maxScore, string score)
    {
        var step = Assert.Single(app.Platform.Steps);
        // RuntimeDataFrameComponent.Instance holds the Player's shared runtime state; its recordId
        // is the key of the record the platform created at login.
        Assert.Equal(RuntimeDataFrameComponent.Instance.recordId, step["recordid"]);
        Assert.Equal(new[] { stepNum, maxScore, stepDesc, score }, new[] { step["stepnum"], step["stepscore"], step["stepdesc"], step["totalScore"] });
        Assert.Contains("step recordid=" + step["recordid"], Assert.Single(app.PlatformPrinted));
    }

    [Fact]
    public void Table1InAssessmentUploadsTwoPointsARightAnswer()
    {
        using var app = new App();
        Assert.Contains("Follow/Content: 05:00", Started(app, "AssessmentMode", 1));
        app.Run("press InspectionTable1/Follow/TankArea/Item0/Event", "press InspectionTable1/Follow/TankArea/Item3/Event",
            "press InspectionTable1/Follow/PumpingArea/Item2/Event", "press InspectionTable1/Follow/DCS/Item0/Event");
        var screen = Submitted(app, "InspectionTable1");
        // Three of the four picks are right answers at two points each, which gives 6 of the
        // table's 32, uploaded as step 4.
        Assert.Contains("[Module2Score]\n  Follow/Score: 6/32\n", screen);
        AssertStep(app, "4", "巡检表一", "32", "6");
        Assert.Contains("[SelectModule]", app.Run("press Module2Score/Follow/ReturnMain", "wait 1"));
    }

    [Fact]
    public void Table2InPracticeEndsInTheFinishedDialogAndReturnsToTheModules()
    {
        using var app = new App();
        // Practice mode starts no countdown and ends in a finished dialog instead of a score.
        Assert.DoesNotContain("Countdown", Started(app, "PracticeMode", 2));
        app.Run("press InspectionTable2/Follow/AcidificationArea/Item0/Event", "press InspectionTable2/Follow/CoolingSystem/Item1/Event");
        var screen = Submitted(app, "InspectionTable2");
        Assert.Contains("[InspectionTable2Finished]", screen);
        Assert.Empty(app.Platform.Steps);
        screen = app.Run("press InspectionTable2Finished/DialogSmall/Return", "wait 1");
        Assert.StartsWith("== SelectModel", screen);
        Assert.Contains("[SelectModule]", screen);
    }

    [Fact]
    public void Table3InAssessmentShowsTheScoreOutOfItsMaximum()
    {
        using var app = new App();
        Started(app, "AssessmentMode", 3);
        app.Run("press InspectionTable3/Follow/ExtractingVinegar/Item0/Event", "press InspectionTable3/Follow/SteamDrying/Item2/Event",
            "press InspectionTable3/Follow/MedicinalWaterWash/Item1/Event");
        // Table 3 has a maximum of 10, and two of the three picks are right, which gives 4.
        Assert.Contains("[Module4Score]\n  Follow/Score: 4/10\n", Submitted(app, "InspectionTable3"));
        AssertStep(app, "6", "巡检表三", "10", "4");
    }

    [Fact]
    public void PickingOneOfAPairUnpicksTheOther()
    {
        using var app = new App();
        Started(app, "AssessmentMode", 1);
        app.Run("press InspectionTable1/Follow/TankArea/Item0/Event", "press InspectionTable1/Follow/TankArea/Item1/Event",
            "press InspectionTable1/Follow/PumpingArea/Item5/Event", "press InspectionTable1/Follow/PumpingArea/Item4/Event");
        // Item1 unpicks Item0 and Item4 unpicks Item5, so only the later pick of each pair counts;
        // the total of 2 comes from a single right answer.
        Assert.Contains("Follow/Score: 2/32", Submitted(app, "InspectionTable1"));
    }

    [Fact]
    public void TheCountdownSubmitsByItselfAtZero()
    {
        using var app = new App();
        Started(app, "AssessmentMode", 2);
        app.Run("press InspectionTable2/Follow/CoolingSystem/Item0/Event");
        // At 298.5 seconds into 05:00 the display reads 00:01 and nothing is uploaded; the next 2
        // seconds reach zero and submit the single pick, 2 of 18.
        Assert.Contains("Follow/Content: 00:01", app.Run("wait 298.5"));
        Assert.Empty(app.Platform.Steps);
        Assert.Contains("[Module3Score]\n  Follow/Score: 2/18\n", app.Run("wait 2"));
        AssertStep(app, "5", "巡检表二", "18", "2");
    }

    [Fact]
    public void TheHandMenuReturnSubmitsFirstAndAnUnknownRecordIsNeverTakenAsUploaded()
    {
        using var app = new App();
        Started(app, "AssessmentMode", 1);
        // A new server on the same port does not know the record id from login, so the return
        // submits but no step is stored.
        app.Platform.Dispose();
        using (var restarted = new CloudPlatformServer(app.Port))
        {
            var screen = app.Run("press Module2HandMenu/Return");
            // The scene stays in Module2 with its submit dialog, and no score dialog appears.
            Assert.StartsWith("== Module2", screen);
            Assert.Contains("[Module2SubmitScore]", screen);
            Assert.DoesNotContain("[Module2Score]", screen);
            Assert.Empty(restarted.Steps);
        }
    }
}
