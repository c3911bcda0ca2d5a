/*
 * xUnit tests that start an App and check its text screen, first the login view shown at boot,
 * then that bad commands and paths return an error message while the login view stays up.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void BootShowsTheLoginViewInSelectModel()
    {
        using var app = new App();
        Assert.StartsWith("== SelectModel", app.Screen);
        Assert.Contains("[Login]", app.Screen);
        Assert.Contains("  Account: ", app.Screen);
        Assert.Contains("  Password: ", app.Screen);
    }

    [Fact]
    public void UnknownCommandsAndPathsAreOneLineAndThePlayerGoesOn()
    {
        using var app = new App();
        Assert.StartsWith("unknown command: fly", app.Run("fly away"));
        Assert.StartsWith("no such path: Login/Nothing", app.Run("press Login/Nothing"));
        // At boot only SelectModel is on screen, so a path into SelectModule is refused.
        Assert.StartsWith("no view shown: SelectModule", app.Run("press SelectModule/Return"));
        Assert.Contains("[Login]", app.Screen);
        // Three failed inputs in a row still leave the player running.
        Assert.False(app.Player.Ended);
    }
}
