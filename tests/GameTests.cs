/*
 * Tests the game's scripts end to end by driving the player program as a child process. Each test
 * starts it on a scene, writes all of its commands to standard input and collects every printed
 * line. Of picks one script's status lines, whose index counts commands: 0 follows the first frame
 * and n follows the nth command, as long as that scene stays loaded. The tests then check those
 * lines, PlayerPrefs writes, ad messages and scene changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Each test runs the start as its own process, types commands and reads what it prints.</summary>
public class GameTests
{
    static string[] Run(string scene, params string[] commands)
    {
        // Starts the Player.dll next to the test binaries, passing the scene as its first
        // argument.
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\" {scene}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var player = Process.Start(start);
        player.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing input makes the player's ReadLine return null, so it exits and ReadToEnd can
        // finish.
        player.StandardInput.Close();
        var lines = player.StandardOutput.ReadToEnd().Split('\n');
        player.WaitForExit();
        return lines;
    }

    // The script's lines: the one after the start, then one after each command while its scene is loaded.
    static string[] Of(string[] lines, string script) => lines.Where(l => l.StartsWith(script + ":")).ToArray();

    /// <summary>
    /// Car(2), for example, gives "car1=off car1_info=off car2=on car2_info=on car3=off
    /// car3_info=off".
    /// </summary>
    static string Car(int shown) =>
        string.Join(" ", Enumerable.Range(1, 3).Select(i => $"car{i}={(i == shown ? "on" : "off")} car{i}_info={(i == shown ? "on" : "off")}"));

    [Fact]
    public void LoadingFillsItsSliderThenOpensTheMenuAfterFiveSeconds()
    {
        // Across all commands this is 1 + 30 + 10 + 9 + 1 frames. Four values are expected because
        // after the last wait the scene is MainMenu and no Loading line is printed.
        var lines = Run("Loading", "wait 3", "wait 1", "wait 0.9", "wait 0.1");
        Assert.Equal(new[] { "0.03", "0.93", "0.96", "0.96" }, Of(lines, "Loading").Select(l => l.Split('=')[1]));
        Assert.Contains("Scene MainMenu", lines);
    }

    [Fact]
    public void MenuPanelsOpenAndGoBack()
    {
        // Index 5 is the line after OnLevel_back_btn, which is expected to go back to car
        // selection.
        var menu = Of(Run("MainMenu", "click OnPlay_btn", "click OnBack_btn", "click OnPlay_btn", "click OnCarSelection_btn", "click OnLevel_back_btn"), "Main_Menu");
        Assert.Contains("play_panel=off level_panel=off selection_panel=on", menu[1]);
        Assert.Contains("play_panel=on level_panel=off selection_panel=off", menu[2]);
        Assert.Contains("play_panel=off level_panel=off selection_panel=on", menu[5]);
    }

    [Fact]
    public void CarChoiceIgnoresPressesPastEitherEndAndSavesTheCar()
    {
        // Previous at car 1 keeps car 1 (index 1). Two Nexts reach car 3 (index 3), a third keeps
        // it (index 4), and Previous returns to car 2 (index 5), which selection saves.
        var lines = Run("MainMenu", "click OnPrevious_btn", "click OnNext_btn", "click OnNext_btn", "click OnNext_btn", "click OnPrevious_btn", "click OnCarSelection_btn");
        var menu = Of(lines, "Main_Menu");
        Assert.Contains(Car(1), menu[1]);
        Assert.Contains(Car(2), menu[2]);
        Assert.Contains(Car(3), menu[4]);
        Assert.Contains(Car(2), menu[5]);
        Assert.Contains("PlayerPrefs Car=2", lines);
        Assert.Contains("level_panel=on selection_panel=off", menu[6]);
    }

    [Fact]
    public void LevelChoiceShowsLoadingAndAnAdThenLoadsGamePlayAfterThreeSeconds()
    {
        // The click frame plus 28 frames leaves the menu up for the third line. The last frame
        // makes 30 frames, or 3 s, and the scene changes, so no fourth line appears.
        var lines = Run("MainMenu", "click OnLevelSelection_btn 3", "wait 2.8", "wait 0.1");
        var menu = Of(lines, "Main_Menu");
        Assert.Contains("PlayerPrefs Level=3", lines);
        Assert.Contains("Ad: interstitial", lines);
        Assert.Contains("level_panel=off selection_panel=off loading_panel=on", menu[1]);
        Assert.Contains("loading_Slider=0.87", menu[2]);
        Assert.Equal(3, menu.Length);
        Assert.Contains("Scene GamePlay", lines);
    }

    [Fact]
    public void MenuStartShowsABannerAndUnlocksUpToTheHighestLevelReached()
    {
        // The menu loads three times: at start and after each GamePlay Next, which explains the
        // three banners. Index 3 follows the wait 0.1 that runs the reloaded menu's Start. The
        // final line, after reaching only level 2, must still unlock up to level 5.
        var lines = Run("MainMenu", "click OnLevelSelection_btn 5", "wait 3", "click OnNext_btn", "wait 0.1",
            "click OnLevelSelection_btn 2", "wait 3", "click OnNext_btn", "wait 0.1");
        var menu = Of(lines, "Main_Menu");
        Assert.Equal(3, lines.Count(l => l == "Ad: left small banner"));
        Assert.Contains("level_panel=on", menu[3]);
        Assert.Contains("lock_btns=00001 lvl_btns=11110", menu[3]);
        Assert.Contains("lock_btns=00001 lvl_btns=11110", menu[^1]);
    }

    [Theory]
    [InlineData(2, "unlock_car2_btn=off unlock_car3_btn=on")]
    [InlineData(3, "unlock_car2_btn=off unlock_car3_btn=off")]
    public void CarUnlockHidesItsButtons(int carUnlock, string buttons)
    {
        // The last line follows one frame after the preference is stored.
        Assert.Contains(buttons, Of(Run("MainMenu", $"pref Car_unlock {carUnlock}", "wait 0.1"), "Main_Menu")[^1]);
    }

    [Fact]
    public void RateUsMoreGamesAndExitOpenTheStoreAndQuit()
    {
        var lines = Run("MainMenu", "click OnRateus_btn", "click OnMoregames_btn", "click OnExit_btn");
        Assert.Contains(lines, l => l.StartsWith("OpenURL market://details?id="));
        Assert.Contains(lines, l => l.StartsWith("OpenURL https://play.google.com/store/apps/developer?id="));
        Assert.Contains("Quit", lines);
    }

    [Fact]
    public void OnScreenButtonsSteerBrakeAndBoostWhileThereIsNitrous()
    {
        // Set runs no frame but still prints, so index 7 follows the first Booster press at 0.2
        // nitrous and index 9 the second press at 0.3.
        var input = Of(Run("GamePlay", "down Left", "up Left", "down Right", "down Brake", "up Brake",
            "set nitrousEnergy 0.2", "down Booster", "set nitrousEnergy 0.3", "down Booster", "up Booster"), "InputController");
        Assert.Contains("HorizontalAxis=-1 ", input[1]);
        Assert.Contains("HorizontalAxis=0 ", input[2]);
        Assert.Contains("HorizontalAxis=1 ", input[3]);
        Assert.Contains("VerticalAxis=-1 ", input[4]);
        Assert.Contains("VerticalAxis=1 ", input[5]);
        Assert.Contains("isbooster=False", input[7]);
        Assert.Contains("isbooster=True", input[9]);
        Assert.Contains("isbooster=False", input[10]);
    }

    [Fact]
    public void KeysSteerAndAReleaseZeroesTheAxis()
    {
        // Keys last only one frame, so a release is needed to return the axis to 0.
        var input = Of(Run("GamePlay", "key A", "key RightArrow", "keyup A", "key W", "keyup UpArrow"), "InputController");
        Assert.Contains("HorizontalAxis=-1 ", input[1]);
        Assert.Contains("HorizontalAxis=1 ", input[2]);
        Assert.Contains("HorizontalAxis=0 ", input[3]);
        Assert.Contains("TargetVerical=1 ", input[4]);
        Assert.Contains("TargetVerical=0 ", input[5]);
    }

    [Theory]
    [InlineData(1, "JoyStick_mode=on Button_mode=off", "1", "-1")]
    [InlineData(2, "JoyStick_mode=off Button_mode=on", "0", "0")]
    [InlineData(7, "JoyStick_mode=off Button_mode=on", "0", "0")]
    public void SelectionModeChoosesTheJoystickOrTheButtons(int mode, string panels, string right, string left)
    {
        // GamePlay loads during the wait. The two axis commands each run one frame, giving the
        // last two InputController lines, and mode 7 is expected to behave like mode 2.
        var input = Of(Run("MainMenu", $"pref selectionMode {mode}", "click OnLevelSelection_btn 1", "wait 3",
            "axis Horizontal 0.2", "axis Horizontal -0.4"), "InputController");
        Assert.Contains(panels, input[^1]);
        Assert.Contains($"HorizontalAxis={right} ", input[^2]);
        Assert.Contains($"HorizontalAxis={left} ", input[^1]);
    }
}
