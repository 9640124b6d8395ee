/*
 * Drives the built game as its own process through Play: each test types a script of clicks,
 * slides, keys and waits, then checks the printed screens, the prefs.json Config left in the data
 * folder, or files the game wrote. A test that passes no folder gets a fresh one from Run. Tests
 * that need state across starts make the folder first with NewData or Saved and pass it to each
 * Run. Shows splits the output at each "show" command, so shows[i] is the screen from the i-th
 * show, and Panels reduces a screen to its top-level panels.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The menu's jobs, played through the start.</summary>
public class MenuJobTests
{
    [Fact]
    public void FirstStartSavesDefaultsThatALaterStartLoads()
    {
        // Both runs get this folder, so the second start reads the prefs the first one saved.
        string data = Play.NewData();
        string first = Play.Run("show; click Settings; slide Sensitivity 2; choose Handed 0; click Apply", data);
        // A first start begins with no cash.
        Assert.Contains("Money \"$0\"", first);
        var config = Play.Config(data);
        // Config parses the Config string stored inside prefs.json. The defaults hold five rifles
        // with the first equipped, and 30 levels of which only the first is open.
        Assert.Equal(new[] { "rifle1", "rifle2", "rifle3", "rifle4", "rifle5" }, config["Inventory"]["Items"].Select(i => (string)i["Id"]));
        Assert.Equal("M24 SWS MK", (string)config["Inventory"]["Current"]["Name"]);
        Assert.Equal(30, config["Levels"].Count());
        Assert.Equal(new[] { true, false }, config["Levels"].Take(2).Select(l => (bool)l["Access"]));

        // Settings is opened before show, so the printed values are the ones loaded from the save.
        string later = Play.Run("click Settings; show", data);
        Assert.Contains("Sensitivity [slider 2 of 0.5-2]", later);
        Assert.Contains("Handed [dropdown 0 Left]", later);
    }

    [Fact]
    public void PanelsOpenOneAtATimeAndReturnToMain()
    {
        // Each of the five screens must list exactly one panel, so opening a panel hides the one
        // before it. Apply, Back and No each lead back to the main panel, from which Store, Exit
        // or the final show continue.
        string[] shows = Play.Shows(Play.Run("show; click Settings; show; click Apply; click Store; show; click Back; click Exit; show; click No; show"));
        Assert.Equal(new[] { "MainPanel", "SettingsPanel", "StorePanel", "PreClosePanel", "MainPanel" }, shows.Select(s => string.Join(",", Play.Panels(s))));
    }

    [Fact]
    public void InfoOpensTheModalDialogInFrontAndOkClosesIt()
    {
        // btn1 is the dialog's OK. The third show checks that the dialog also opens over the
        // store, not only over the main panel.
        string[] shows = Play.Shows(Play.Run("click Info; show; click btn1; show; click Store; click Info; show"));
        Assert.Equal(new[] { "MainPanel", "ModalDialog" }, Play.Panels(shows[0]));
        Assert.Contains("header \"INFO\"", shows[0]);
        Assert.Contains("<color=red>MONEY</color>", shows[0]);
        Assert.Contains("btn1Text \"OK\"", shows[0]);
        Assert.DoesNotContain("ModalDialog", shows[1]);
        Assert.Equal(new[] { "StorePanel", "ModalDialog" }, Play.Panels(shows[2]));
    }

    [Fact]
    public void LevelSelectListsThirtyLevelsAndPlaysTheChosenOne()
    {
        // Levels 1 to 3 are open and there is no cash.
        string data = Play.Saved(3, 0);
        string output = Play.Run("click Play; show; click Level#4; click Play; wait 1; show", data);
        string select = Play.Shows(output)[0];
        Assert.Equal(new[] { "LevelPanel" }, Play.Panels(select));
        // A split yields one more part than there are matches, so Length - 1 counts occurrences.
        // The 3 open toggles and 27 locked ones make up the 30 levels, all unfinished.
        Assert.Equal(4, select.Split("Container").Length - 1);
        Assert.Contains("Lable \"30\"", select);
        Assert.Equal(3, select.Split("Level [toggle off]").Length - 1);
        Assert.Equal(27, select.Split("Level [toggle off, locked]").Length - 1);
        Assert.Equal(30, select.Split("Unfinished").Length - 1);
        // The locked level is refused, so the blip position differs from the one after choosing
        // the open Level#2 below.
        Assert.Contains("Level#4 is locked", output);
        Assert.Contains("Blip blue at (0, 155)", Play.Shows(output)[1]);

        string chosen = Play.Run("click Play; click Level#2; click Play; wait 1; show", data);
        Assert.Contains("Blip blue at (0, 152.5)", chosen);
    }

    [Fact]
    public void SettingsShowTheSavedValuesAndTheControlsFollowTheHand()
    {
        // No data folder is passed, so the first show has the defaults: 1.25 and Right. The slider
        // gets 0.1, below its 0.5-2 range. On the left-hand setting the joystick sits at positive
        // x and Fire at negative x.
        string output = Play.Run("click Settings; show; slide Sensitivity 0.1; choose Handed 0; click Apply; show; click Play; click Play; wait 1; show");
        string[] shows = Play.Shows(output);
        Assert.Contains("Sensitivity [slider 1.25 of 0.5-2]", shows[0]);
        Assert.Contains("Handed [dropdown 1 Right]", shows[0]);
        Assert.Equal(new[] { "MainPanel" }, Play.Panels(shows[1]));
        Assert.Contains("Joystick at (250, 250)", shows[2]);
        Assert.Contains("Fire [button] at (-250, 250)", shows[2]);
    }

    [Fact]
    public void StoreBrowsesEquipsBuysAndRefusesWhatTheCashDoesNotCover()
    {
        // Only the default rifle is owned, with 1500 in cash.
        string data = Play.Saved(1, 1500);
        // Trace: the AWM costs $1000, so buying it leaves 1500 - 1000 = 500. That is too little
        // for the next gun. btn1 closes each result dialog before browsing on, and the last Equip
        // is on the M24.
        string output = Play.Run("click Store; click Prev; show; click Next; show; click Equip; show; click btn1; click Next; click Equip; show; click btn1; click Prev; show; click Prev; click Equip; show", data);
        string[] shows = Play.Shows(output);
        Assert.Contains("Name \"M24 SWS MK\"\n      Price \"ALREADY OWNED\"\n      Button \"Equip\"", shows[0]);
        Assert.Contains("Name \"AWM 338 L115A3\"\n      Price \"$1000\"\n      Button \"Buy\"", shows[1]);
        Assert.Contains("label \"GUN UNLOCKED!\"", shows[2]);
        Assert.Contains("Money \"$500\"", shows[2]);
        Assert.Contains("label \"NOT ENOUGH CASH!\"", shows[3]);
        Assert.Contains("Name \"AWM 338 L115A3\"\n      Price \"ALREADY OWNED\"", shows[4]);
        Assert.Contains("label \"GUN EQUIPED!\"", shows[5]);
        // The save is read after the process has exited, so it holds what the game wrote: the
        // second item is owned and rifle1 is equipped again.
        var config = Play.Config(data);
        Assert.Equal(500, (int)config["Money"]["Amount"]);
        Assert.True((bool)config["Inventory"]["Items"][1]["Access"]);
        Assert.Equal("rifle1", (string)config["Inventory"]["Current"]["Id"]);
    }

    [Fact]
    public void CashLabelShowsTheSavedAmount()
    {
        Assert.Contains("Money \"$1234\"", Play.Run("show", Play.Saved(1, 1234)));
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        // After keeps only the output following the last time a command was typed. So each link is
        // checked against its own click, and Rate is clicked on the panel that Exit opens.
        string output = Play.Run("click More; click Exit; click Rate");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", Play.After(output, "click More"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", Play.After(output, "click Rate"));
    }

    [Fact]
    public void ExitYesQuitsAndNoReturns()
    {
        // Yes prints Quit and ends the process, so the later show and the appended quit print
        // nothing more.
        string output = Play.Run("click Exit; click No; show; click Exit; click Yes; show");
        Assert.Equal(new[] { "MainPanel" }, Play.Panels(Play.Shows(output)[0]));
        Assert.EndsWith("> click Yes\nQuit\n", output);
    }

    [Fact]
    public void AdsShowWhenReadyAndBannersResetWithTheirPanels()
    {
        // The substring stops at the last Replay, so only that second replay may show an
        // interstitial.
        string output = Play.Run("click Exit; click No; click Play; click Play; wait 1; click Pause; click Replay; wait 1; click Pause; click Replay; wait 1");
        Assert.Contains("Ad: back-screen banners reset", Play.After(output, "click Exit"));
        Assert.Contains("Ad: main banners reset", Play.After(output, "click No"));
        Assert.DoesNotContain("Ad: interstitial shown", output.Substring(0, output.LastIndexOf("> click Replay")));
        Assert.Contains("Ad: interstitial shown", Play.After(output, "click Replay"));
    }

    [Fact]
    public void UiCameraSizeFollowsTheScreenHeight()
    {
        // 5.4 is 1080 / 200, for the 1080-pixel screen height that the screenshot test also finds.
        Assert.Contains("camera UICamera fov 60 size 5.4", Play.Run("show"));
    }

    [Fact]
    public void ScreenshotsOnePngPerCameraAtScreenOrSpecialSize()
    {
        // The two keys run in separate starts but share one folder. The folder then holds two
        // images per key, one per camera.
        string data = Play.NewData();
        Play.Run("key p", data);
        System.Threading.Thread.Sleep(1100);
        Play.Run("key o", data);
        // In a PNG the IHDR chunk keeps the width at byte offset 16 and the height at offset 20,
        // each as a 4-byte big-endian integer.
        var sizes = Directory.GetFiles(Path.Combine(data, "screenshots"), "*.png").OrderBy(f => f)
            .Select(f => File.ReadAllBytes(f)).Select(png => (Big(png, 16), Big(png, 20))).ToArray();
        Assert.Equal(new[] { (1920, 1080), (1920, 1080), (4444, 2500), (4444, 2500) }, sizes);
    }

    /// <summary>
    /// Joins four bytes, most significant first. For example, 00 00 07 80 gives 7 * 256 + 128 =
    /// 1920.
    /// </summary>
    private static int Big(byte[] bytes, int at)
    {
        return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }
}
