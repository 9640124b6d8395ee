/*
 * Drives the whole game through Play.Run with semicolon-separated scripts of clicks, drags,
 * slides, waits and shows, then checks the printed screens. Play.Shows splits the output so that
 * each show can be indexed in script order, Play.Number pulls a figure out with a regex, and
 * Play.Panels lists the open panels. A run can be given a data folder from Play.NewData or a save
 * from Play.Saved, and passing the same one to a later run lets that run see what the earlier run
 * stored.
 */
using System.Linq;
using Xunit;

/// <summary>The loading screen's and the level's jobs, played through the start.</summary>
public class LevelJobTests
{
    /// <summary>
    /// The second click passes through the loading scene into the level, as the loading test
    /// traces, and the one-second wait leaves the level running.
    /// </summary>
    private const string Level1 = "click Play; click Play; wait 1";

    [Fact]
    public void LoadingScreenShowsTheLoadThenGoes()
    {
        // Waits add up, so the five shows fall at 0.02, 0.04, 0.10 and 0.12 seconds into loading,
        // and the last one comes after pausing and leaving for the menu.
        string[] shows = Play.Shows(Play.Run("click Play; click Play; wait 0.02; show; wait 0.02; show; wait 0.06; show; wait 0.02; show; click Pause; click Menu; wait 0.1; show"));
        Assert.Contains("scene Loading", shows[0]);
        Assert.Contains("VisualizeLabel \"LOADING...\"\n  Progress [slider 0 of 0-1]\n  Beginning\n    Icon\n  Done\n  Overlay", shows[0]);
        Assert.Contains("Progress [slider 0.3 of 0-1]", shows[1]);
        Assert.Contains("scene City", shows[2]);
        Assert.Contains("VisualizeLabel \"DONE\"\n  Progress [slider 1 of 0-1]\n  Beginning\n  Done\n    Icon", shows[2]);
        Assert.DoesNotContain("VisualizeLabel", shows[3]);
        Assert.Contains("scene Menu", shows[4]);
        Assert.DoesNotContain("VisualizeLabel", shows[4]);
    }

    [Fact]
    public void LevelStartsWithTheGunHealthRadarAndMirroredControls()
    {
        string screen = Play.Run(Level1 + "; show");
        Assert.Contains("sniper yaw 0 pitch 0 health 100", screen);
        Assert.Contains("camera WeaponCamera fov 60 sees Weapon", screen);
        Assert.Equal(new[] { "GamePanel" }, Play.Panels(screen));
        Assert.Contains("Health [slider 100 of 0-100]", screen);
        Assert.Contains("Icon sprite rifle1\n    Ammo \"5/10\"", screen);
        // Splitting on "Blip" gives one more piece than there are matches, so the radar must hold
        // exactly two blips.
        Assert.Equal(2, screen.Split("Blip").Length - 1);
        Assert.Contains("Joystick at (-250, 250)", screen);
        Assert.Contains("Aim [button] at (250, 450)", screen);
    }

    [Fact]
    public void JoystickTurnsTheSniperFasterWithMoreSensitivity()
    {
        const string turn = "; drag Joystick 300 400; show; wait 0.08; release Joystick; show; wait 1; show";
        string[] shows = Play.Shows(Play.Run(Level1 + turn));
        Assert.Contains("Stick at (40, 53.33)", shows[0]);
        Assert.Contains("Stick at (0, 0)", shows[1]);
        float yaw = Play.Number(shows[1], "yaw ([0-9.]+)");
        // The expected yaw works out to 3.375 degrees, checked to two decimals, after 0.08 seconds
        // of dragging.
        Assert.Equal(5 * 0.6f * 45f * 1.25f * 0.02f, yaw, 2);
        // The yaw one second after release equals the yaw at release, so the turning stops when
        // the stick is let go.
        Assert.Equal(yaw, Play.Number(shows[2], "yaw ([0-9.]+)"));
        Assert.True(Play.Number(shows[1], "pitch (-?[0-9.]+)") < 0f);

        string faster = Play.Run("click Settings; slide Sensitivity 2; click Apply; " + Level1 + turn);
        // Replacing the factor 1.25 with the Sensitivity slider's 2 should give 3.375 × 2 / 1.25 =
        // 5.4, checked to one decimal.
        Assert.Equal(yaw * 2f / 1.25f, Play.Number(Play.Shows(faster)[1], "yaw ([0-9.]+)"), 1);
    }

    [Fact]
    public void RadarPlacesAndColoursGuardsThatSeeAndAlarm()
    {
        // The shows fall at 0.5 seconds, after a turn of about 0.18 seconds, and 4 seconds later.
        // Health must fall over the last gap, and the sniper's figure must match the Health
        // slider.
        string[] shows = Play.Shows(Play.Run("click Play; click Play; wait 0.5; show; drag Joystick 100 0; wait 0.18; release Joystick; show; wait 4; show"));
        Assert.Contains("Blip red at (0, 125)\n      Blip red at (34.14, 171.64)", shows[0]);
        Assert.Contains("Blip red at (-24.39, 122.6)\n      Blip red at (0, 175)", shows[1]);
        float health = Play.Number(shows[2], "health ([0-9.]+)");
        Assert.True(health < Play.Number(shows[1], "health ([0-9.]+)"));
        Assert.Equal(health, Play.Number(shows[2], @"Health \[slider ([0-9.]+)"));

        // A different save from Play.Saved puts the guards further out, and there they show blue
        // with no red anywhere.
        string far = Play.Run("click Play; click Play; wait 2; show", Play.Saved(30, 0));
        Assert.Contains("Blip blue at (0, 250)", far);
        Assert.DoesNotContain("red", far);
    }

    [Fact]
    public void ScopeZoomsThroughTheGunsStepsAndBack()
    {
        // Aiming halves the main camera's field of view from 60 to 30, Zoom 1 halves it again to
        // 15, and aiming again restores 60, the crosshair and the weapon view.
        string[] shows = Play.Shows(Play.Run(Level1 + "; click Aim; wait 1; show; slide Zoom 1; wait 1; show; click Aim; show"));
        Assert.Contains("Scope\n      Zoom [slider 0 of 0-2]", shows[0]);
        Assert.DoesNotContain("Crosshair", shows[0]);
        Assert.Contains("camera WeaponCamera fov 60 sees Hidden", shows[0]);
        Assert.Equal(30f, Play.Number(shows[0], "MainCamera fov ([0-9.]+)"), 0);
        Assert.Equal(15f, Play.Number(shows[1], "MainCamera fov ([0-9.]+)"), 0);
        Assert.Contains("camera MainCamera fov 60\n", shows[2]);
        Assert.Contains("Crosshair", shows[2]);
        Assert.DoesNotContain("Scope", shows[2]);
        Assert.Contains("sees Weapon", shows[2]);
    }

    [Fact]
    public void ShotsKillByBodyAndHeadAndWinTheLevel()
    {
        string data = Play.NewData();
        // The first show comes right after one shot, with the camera pitched and one round used.
        // The second comes 0.2 seconds after the third shot, while the bullet camera is shown, and
        // the third comes after the win.
        string output = Play.Run(Level1 + "; click Fire; show; wait 2; click Fire; wait 2; drag Joystick 100 0; wait 0.18; release Joystick; wait 1; click Fire; wait 0.2; show; wait 2; show", data);
        string[] shows = Play.Shows(output);
        Assert.Contains("camera MainCamera fov 60 pitch -", shows[0]);
        Assert.Contains("Ammo \"4/10\"", shows[0]);
        Assert.Contains("Blip gray", shows[1]);
        Assert.Contains("camera BulletCamera fov 60", shows[1]);
        Assert.DoesNotContain("MainCamera", shows[1]);
        Assert.Equal(new[] { "WinPanel" }, Play.Panels(shows[2]));
        Assert.Contains("Stars\n      Good\n", shows[2]);
        Assert.Contains("Reward \"$450\"", shows[2]);

        // Reusing the same data folder shows that the $450 reward and level 1's Good rating were
        // saved, while level 2 is still Unfinished.
        string later = Play.Run("show; click Play; show", data);
        Assert.Contains("Money \"$450\"", later);
        Assert.Contains("Level [toggle off]\n          Lable \"1\"\n          Good", later);
        Assert.Contains("Level [toggle off]\n          Lable \"2\"\n          Unfinished", later);
    }

    [Fact]
    public void EmptyCageReloadsAndNothingLeftEndsTheGame()
    {
        // Each five-shot burst empties a five-round cage. The run goes from 5/10 down to 0/10, a
        // shot reloads to 5/5, the next burst ends at 0/0, and one more shot opens the out-of-ammo
        // panel, after which Replay restores 5/10.
        string shots = string.Concat(Enumerable.Repeat("; click Fire; wait 2", 5));
        string[] shows = Play.Shows(Play.Run(Level1 + shots + "; show; click Fire; show; wait 1" + shots + "; click Fire; wait 1" + shots + "; show; click Fire; wait 0.6; show; click Replay; wait 1; show"));
        Assert.Contains("Ammo \"0/10\"", shows[0]);
        Assert.Contains("Ammo \"5/5\"", shows[1]);
        Assert.Contains("Ammo \"0/0\"", shows[2]);
        Assert.Equal(new[] { "OutOfAmmoPanel" }, Play.Panels(shows[3]));
        Assert.Contains("Menu [button]\n    Replay [button]", shows[3]);
        Assert.Contains("Ammo \"5/10\"", shows[4]);
    }

    [Fact]
    public void SniperKilledLosesTheLevel()
    {
        // Left idle for 45 seconds, the sniper is killed by the guards, and the lose panel
        // follows.
        string screen = Play.Run(Level1 + "; wait 45; show");
        Assert.Contains("health 0", screen);
        Assert.Equal(new[] { "LosePanel" }, Play.Panels(screen));
        Assert.Contains("Menu [button]\n    Replay [button]", screen);
    }

    [Fact]
    public void PauseStopsGameTimeUntilResumed()
    {
        // The health stays the same over five paused seconds and drops over five running seconds,
        // which shows that game time stops only while paused.
        string[] shows = Play.Shows(Play.Run(Level1 + "; wait 1; click Pause; show; wait 5; show; click Resume; wait 5; show; click Pause; click Menu; wait 1; show"));
        Assert.Contains("time scale 0", shows[0]);
        Assert.Equal(new[] { "PausePanel" }, Play.Panels(shows[0]));
        Assert.Equal(Play.Number(shows[0], "health ([0-9.]+)"), Play.Number(shows[1], "health ([0-9.]+)"));
        Assert.Contains("time scale 1", shows[2]);
        Assert.True(Play.Number(shows[2], "health ([0-9.]+)") < Play.Number(shows[1], "health ([0-9.]+)"));
        Assert.Contains("scene Menu", shows[3]);
    }

    [Fact]
    public void NextLeadsOnAndTheLastLevelCompletes()
    {
        string next = Play.Run(Play.WinLevel1 + "; click Next; wait 1; show");
        // Play.After keeps only the output that follows the Next click, so the ad line must come
        // from that click.
        Assert.Contains("Ad: interstitial shown", Play.After(next, "click Next"));
        Assert.Contains("Blip blue at (0, 152.5)\n      Blip blue at (0, 162.5)", next);

        string shots = string.Concat(Enumerable.Repeat("; click Fire; wait 2", 12));
        // Twelve shots with the fifth rifle saved clear the last level, and More prints its store
        // address through the OpenURL stub.
        string last = Play.Run("click Play; click Play; wait 1" + shots + "; show; click More", Play.Saved(30, 0, "rifle5"));
        Assert.Equal(new[] { "CompletePanel" }, Play.Panels(Play.Shows(last)[0]));
        Assert.Contains("Menu [button]\n    More [button]", last);
        Assert.Contains("Reward \"$850\"", last);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", Play.After(last, "click More"));
    }

    [Fact]
    public void GunSelectInPlayBuysAndSwapsTheGun()
    {
        // The save gives $1500, enough for the $1000 second rifle. Buying it marks it owned, and
        // closing the panel resumes time with that rifle's 5/15 ammo and the scope left.
        string[] shows = Play.Shows(Play.Run(Level1 + "; click Aim; click Select; show; click WeaponItem#2/Equip; show; click btn1; click ClosePanel; show", Play.Saved(1, 1500)));
        Assert.Contains("time scale 0", shows[0]);
        Assert.Contains("Money \"$1500\"", shows[0]);
        Assert.Contains("Icon sprite rifle1\n        Price \"ALREADY OWNED\"\n        Equip [button]\n        EquipText \"SELECT\"", shows[0]);
        Assert.Contains("Icon sprite rifle2\n        Price \"$1000\"\n        Equip [button]\n        EquipText \"BUY\"", shows[0]);
        Assert.Contains("label \"GUN UNLOCKED!\"", shows[1]);
        Assert.Contains("Icon sprite rifle2\n        Price \"ALREADY OWNED\"", shows[1]);
        Assert.Contains("time scale 1", shows[2]);
        Assert.Contains("Icon sprite rifle2\n    Ammo \"5/15\"", shows[2]);
        Assert.Contains("Crosshair", shows[2]);
        Assert.Contains("camera MainCamera fov 60\n", shows[2]);
    }
}
