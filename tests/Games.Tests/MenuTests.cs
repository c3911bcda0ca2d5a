/*
 * Walks the menus: login, mode choice, module list, incident list and exit. Choosing a mode sets
 * the shared operationModel, and leaving the module list resets it to None. Pressing a module
 * shows the loading view, and a one-second wait loads the scene, whose hand menu Return goes back
 * to the list it came from. Exit asks for confirmation first, and only Sure ends the Player.
 */
using VallezaFramework;
using Xunit;

public class MenuTests
{
    [Fact]
    public void AModeAndAModuleLoadTheSceneAndItsReturnComesBackToTheModules()
    {
        using var app = new App();
        app.LogIn();
        Assert.Contains("[SelectModule]", app.Run("press SelectModel/AssessmentMode"));
        Assert.Equal(RuntimeDataFrameComponent.OperationModel.AssessmentMode, RuntimeDataFrameComponent.Instance.operationModel);
        var screen = app.Run("press SelectModule/SelectModuleItemList/Item1/Event");
        Assert.Contains("[SceneAssetBundleLoad]", screen);
        // Right after the press the loader shows 25%; the scene is in place only after the
        // one-second wait.
        Assert.Contains("SceneLoad/ProgressContent: 25%", screen);
        screen = app.Run("wait 1");
        Assert.StartsWith("== Module2", screen);
        // A freshly loaded module scene asks for the QR code scan before anything else.
        Assert.Contains("[QRCodeTips]", screen);
        screen = app.Run("press Module2HandMenu/Return", "wait 1");
        Assert.StartsWith("== SelectModel", screen);
        Assert.Contains("[SelectModule]", screen);
        Assert.Contains("[SelectModel]", app.Run("press SelectModule/Return"));
        Assert.Equal(RuntimeDataFrameComponent.OperationModel.None, RuntimeDataFrameComponent.Instance.operationModel);
    }

    [Fact]
    public void AnIncidentLoadsItsSceneAndReturnsToTheIncidentList()
    {
        using var app = new App();
        app.LogIn();
        app.Run("press SelectModel/PracticeMode");
        // Module item 0 opens the incident list instead of loading a scene.
        Assert.Contains("[SelectIncident]", app.Run("press SelectModule/SelectModuleItemList/Item0/Event"));
        var screen = app.Run("press SelectIncident/SelectIncidentItemList/Item2/Event", "wait 1");
        Assert.StartsWith("== FlangeLeak", screen);
        Assert.Contains("[FlangeLeakHandMenu]", screen);
        // Returning from an incident scene goes back to the incident list, and its Return then
        // goes back to the modules.
        screen = app.Run("press FlangeLeakHandMenu/Return", "wait 1");
        Assert.StartsWith("== SelectModel", screen);
        Assert.Contains("[SelectIncident]", screen);
        Assert.Contains("[SelectModule]", app.Run("press SelectIncident/Return"));
    }

    [Fact]
    public void ExitAsksFirstCancelKeepsTheMenuAndSureQuits()
    {
        using var app = new App();
        Assert.Contains("[ExitSure]", app.Run("press Login/Exit"));
        var screen = app.Run("press ExitSure/Cancel");
        Assert.DoesNotContain("[ExitSure]", screen);
        Assert.Contains("[Login]", screen);
        Assert.False(app.Player.Ended);
        app.LogIn();
        app.Run("press SelectModel/Exit", "press ExitSure/Sure");
        Assert.True(app.Player.Ended);
        // The ended Player keeps its last screen, marked as ended.
        Assert.StartsWith("== SelectModel (ended)", app.Screen);
    }
}
