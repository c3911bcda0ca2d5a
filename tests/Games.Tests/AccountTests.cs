/*
 * Tests the account picker by writing generated accounts to account.json in the device storage,
 * then pressing buttons through App and reading the text screen it returns. WithAccounts builds a
 * JSON array in which entry i has userName ui, password pi and name namei. Names counts the list
 * rows by the screen lines that carry a cloned item's Content label. The tests cover paging at 40
 * rows a page, page buttons hidden at the ends, filling the login fields from a pick, and a saved
 * default list being read again at the next start.
 */
using System.IO;
using System.Linq;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Path of the cloned list rows; a bracketed index picks one row, and the first test presses
    /// [42] and gets account u43.
    /// </summary>
    private const string Items = "AccountSelect/Scroll View/Viewport/Content/AccountSelectItem(Clone)";

    private static App WithAccounts(int count)
    {
        // For count 2 the file holds two objects, u1/p1/name1 and u2/p2/name2; a count of 0 writes
        // an empty array.
        return new App(storage => File.WriteAllText(Path.Combine(storage, "account.json"),
            "[" + string.Join(",", Enumerable.Range(1, count).Select(i => $"{{\"userName\":\"u{i}\",\"password\":\"p{i}\",\"name\":\"name{i}\"}}")) + "]"));
    }

    private static int Names(string screen)
    {
        return screen.Split('\n').Count(l => l.Contains("AccountSelectItem(Clone)/Content: "));
    }

    [Fact]
    public void PickingASavedAccountOnTheSecondPageFillsLogin()
    {
        using var app = WithAccounts(45);
        var screen = app.Run("press Login/AccountSelection");
        // With 45 accounts and 40 rows a page, the first page shows rows 1 to 40 and name40 is its
        // last row.
        Assert.Equal(40, Names(screen));
        Assert.Contains("Content: name40\n", screen);
        // On the first page TopPage is hidden, so the Player reports it as not shown instead of
        // pressing it.
        Assert.StartsWith("AccountSelect/TopPage is not shown", app.Run("press AccountSelect/TopPage"));
        screen = app.Run("press AccountSelect/DownPage");
        // The second page holds the remaining 5 accounts, and DownPage is hidden there because no
        // page follows.
        Assert.Equal(5, Names(screen));
        Assert.Contains("Content: name45\n", screen);
        Assert.StartsWith("AccountSelect/DownPage is not shown", app.Run("press AccountSelect/DownPage"));
        screen = app.Run($"press {Items}[42]/Action", "press AccountSelect/Sure");
        Assert.Contains("[Login]", screen);
        Assert.Contains("Account: u43\n", screen);
        Assert.Contains("Password: p43\n", screen);
        // Opening the picker again and leaving with Return, without Sure, keeps the account that
        // was filled in before.
        Assert.Contains("Account: u43\n", app.Run("press Login/AccountSelection", "press AccountSelect/TopPage", "press AccountSelect/Return"));
    }

    [Fact]
    public void OnePageHidesBothPageButtonsAndNoFileListsNothing()
    {
        using (var app = WithAccounts(3))
        {
            Assert.Equal(3, Names(app.Run("press Login/AccountSelection")));
            Assert.StartsWith("AccountSelect/TopPage is not shown", app.Run("press AccountSelect/TopPage"));
            Assert.StartsWith("AccountSelect/DownPage is not shown", app.Run("press AccountSelect/DownPage"));
            Assert.Contains("Account: \n", app.Run("press AccountSelect/Return"));
        }
        using (var app = new App())
        {
            var screen = app.Run("press Login/AccountSelection", "press AccountSelect/DownPage");
            // With no account file the list is empty, and paging down on it must not fail.
            Assert.Equal(0, Names(screen));
            Assert.DoesNotContain("exception", screen);
            Assert.Contains("[Login]", app.Run("press AccountSelect/Return"));
            screen = app.Run("press Login/AccountSelection", "press AccountSelect/Sure", "press Login/Login");
            Assert.Contains("ErrorContent: 账号和密码不能为空", screen);
            // Sure with nothing picked leaves both fields empty, so login is refused before the
            // platform records anything.
            Assert.Empty(app.Platform.Records);
        }
    }

    [Fact]
    public void SavedDefaultAccountsAreListedAtTheNextStart()
    {
        using var app = new App();
        app.Run("call AccountLocalLoadSceneComponent SaveToLocal");
        // SaveToLocal writes a default list that contains mr51; Restart boots a new Player on the
        // same storage, which lists 51 accounts, 40 and then 11.
        Assert.Contains("\"userName\":\"mr51\"", File.ReadAllText(Path.Combine(app.Storage, "account.json")));
        app.Restart();
        Assert.Equal(40, Names(app.Run("press Login/AccountSelection")));
        var screen = app.Run("press AccountSelect/DownPage");
        Assert.Equal(11, Names(screen));
        Assert.Contains("Content: mr51\n", screen);
    }
}
