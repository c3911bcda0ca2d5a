/*
 * Tests the safety hazard hunt, which opens from module list item 4. The scan shows four of the
 * seven named hazard objects, and touching each shown one adds to a count out of 4. Shown opens
 * the module in the given mode, scans, and keeps the hazards whose inspect line reports them
 * active, in the order of Hazards. Practice ends in a finished dialog with no upload, while
 * assessment uploads one step worth five points a hazard.
 */
using System.Linq;
using Xunit;

public class HuntTests
{
    internal static readonly string[] Hazards = { "pPlane2", "aq_zx2", "aq_fyt", "zks_anq_shui", "sph", "aq_dnq", "zks_nei_mhj_mhq3" };

    // The hazards the wearer sees after the scan.
    private static string[] Shown(App app, string mode)
    {
        app.Open(mode, 4);
        app.Run("scan plant");
        return Hazards.Where(h => app.Run("inspect " + h).StartsWith(h + ": active True")).ToArray();
    }

    [Fact]
    public void InPracticeEachShownHazardCountsAndTheLastEndsTheHunt()
    {
        using var app = new App();
        var shown = Shown(app, "PracticeMode");
        Assert.Equal(4, shown.Length);
        // A hazard that was not shown cannot be touched, and the Player reports it as not shown.
        Assert.StartsWith(Hazards.Except(shown).First() + " is not shown", app.Run("touch " + Hazards.Except(shown).First()));
        for (int i = 0; i < 4; i++)
        {
            Assert.Contains($"Follow/Content: 隐患排查数量:{i + 1}/4", app.Run("touch " + shown[i]));
        }
        // A second after the fourth touch the hunt finishes and the hazards are hidden again.
        var screen = app.Run("wait 1");
        Assert.Contains("[SafetyHazardCheckFinished]", screen);
        Assert.StartsWith(shown[0] + ": active False", app.Run("inspect " + shown[0]));
        Assert.Contains("[SelectModule]", app.Run("press SafetyHazardCheckFinished/DialogSmall/Return", "wait 1"));
        Assert.Empty(app.Platform.Steps);
    }

    [Fact]
    public void InAssessmentFivePointsAHazardAreUploaded()
    {
        using var app = new App();
        foreach (var hazard in Shown(app, "AssessmentMode")) app.Run("touch " + hazard, "wait 1");
        // Four hazards at five points each give 20 of 20, uploaded as step 7.
        Assert.Contains("[Module5Score]\n  Follow/Score: 20/20\n", app.Run("wait 1.5"));
        var step = Assert.Single(app.Platform.Steps);
        Assert.Equal(new[] { "7", "20", "安全隐患排查", "20" }, new[] { step["stepnum"], step["stepscore"], step["stepdesc"], step["totalScore"] });
    }

    [Fact]
    public void ASecondTouchOfTheSameHazardIsNotCounted()
    {
        using var app = new App();
        var first = Shown(app, "PracticeMode")[0];
        app.Run("touch " + first);
        // A repeat touch leaves the count at 1 of 4, and it stays there after the next second.
        Assert.Contains("隐患排查数量:1/4", app.Run("touch " + first));
        Assert.Contains("隐患排查数量:1/4", app.Run("wait 1"));
    }
}
