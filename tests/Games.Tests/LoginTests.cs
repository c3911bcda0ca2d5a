/*
 * Checks login against the platform server that App starts. A known user reaches mode selection,
 * and the platform creates one record whose key becomes the runtime record id. Empty fields are
 * refused inside the Player, so no platform record is created. A wrong password shows the
 * platform's refusal, and a later right login still works.
 */
using System.Linq;
using VallezaFramework;
using Xunit;

public class LoginTests
{
    [Fact]
    public void AKnownUserReachesSelectModelWithThePlatformsRecord()
    {
        using var app = new App();
        var screen = app.LogIn("student1", "train2026");
        Assert.Contains("[SelectModel]", screen);
        Assert.DoesNotContain("[Login]", screen);
        var record = Assert.Single(app.Platform.Records);
        Assert.Equal("1001", record.Value);
        Assert.Equal(record.Key, RuntimeDataFrameComponent.Instance.recordId);
        Assert.Equal(RuntimeDataFrameComponent.ShowViewType.SelectModel, RuntimeDataFrameComponent.Instance.showViewType);
    }

    [Fact]
    public void AnEmptyAccountOrPasswordIsRefusedBeforeAskingThePlatform()
    {
        using var app = new App();
        Assert.Contains("ErrorContent: 账号和密码不能为空", app.Run("type Login/Account student1", "press Login/Login"));
        // Typing an empty account clears the field filled in by the previous command.
        Assert.Contains("ErrorContent: 账号和密码不能为空", app.Run("type Login/Account ", "type Login/Password train2026", "press Login/Login"));
        Assert.Contains("[Login]", app.Screen);
        Assert.Empty(app.Platform.Records);
    }

    [Fact]
    public void AWrongPasswordShowsThePlatformsRefusal()
    {
        using var app = new App();
        var screen = app.LogIn("student1", "wrong");
        Assert.Contains("ErrorContent: 账号或密码错误", screen);
        Assert.Contains("[Login]", screen);
        Assert.Empty(app.Platform.Records);
        // The refused attempt leaves no state behind, so the same user then logs in.
        Assert.Contains("[SelectModel]", app.LogIn("student1", "train2026"));
    }
}
