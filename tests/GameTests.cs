// The game played through the example's scene and typed lines as a player gives them, then the rules
// that play rests on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine, Input, AudioListener and PlayerPrefs.path are static, which is why the assembly runs its
/// tests one at a time; xUnit builds a new instance, and with it a new scene, for each test.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// These points land in buttons after the two-thirds scaling. Start at 640,320 lies in 507..773
    /// by 267..373, and Options at 640,187 in 507..773 by 133..240. Sound at 970,370 lies in
    /// 933..1013 by 333..413. Tap hits no button.
    /// </summary>
    const string Start = "click 640 320", Options = "click 640 187", Sound = "click 970 370", Tap = "click 100 100";

    /// <summary>
    /// GetTempFileName creates an empty file, so every test starts with no saved preferences, and
    /// Dispose deletes the file.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    IngameScript game;

    public GameTests()
    {
        Restart();
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    string Play(params string[] lines)
    {
        // Lines run in order, and only wait lines add a printed screen.
        return string.Concat(lines.Select(Program.Run));
    }

    /// <summary>
    /// The next run of the program, on the same saved preferences.
    /// </summary>
    void Restart()
    {
        game = Program.BuildScene(prefs);
    }

    [Fact]
    public void BootSlidesInTheMenuAndFadesInTheSavedScores()
    {
        // The file is written before the first frame, so the scores are in place when the game
        // starts.
        File.WriteAllText(prefs, "1HS=12.5\n1FP=0\n");
        string screen = Play("wait 5");
        Assert.Contains("Highscore1 \"1. 12.5 m\"\nHighscore2 \"2. 0 m\"\n", screen);
        Assert.Contains("Title [title] 0,533 267x133\nPulling [pulling] 1013,533 267x133\n", screen);
        Assert.DoesNotContain("alpha", screen);
        Assert.DoesNotContain("Sound", screen);
        Assert.DoesNotContain("TimeLeft", screen);
        Assert.True(game.gts[0].hit.isPlaying);
    }

    [Fact]
    public void StartButtonClosesTheOptionsAndEntersThePull()
    {
        string screen = Play(Options, Start, "wait 1");
        Assert.Contains("CountdownObject [countdown]", screen);
        Assert.DoesNotContain("Sound", screen);
        Assert.DoesNotContain("Highscore1", screen);
        Assert.False(game.tribuehne.activeSelf);
    }

    [Fact]
    public void OptionsButtonOpensAndClosesThePanel()
    {
        Assert.Contains("Sound [sound on] 933,333 80x80\nQualityLevel \"3\"\n", Play(Options, "wait 0.1"));
        // A second press of Options closes the panel again.
        Assert.DoesNotContain("Quality", Play(Options, "wait 0.1"));
    }

    [Fact]
    public void SoundCheckboxTogglesTheVolumeAndIsRestoredAtStart()
    {
        Assert.EndsWith("Sound [sound off] 933,333 80x80\nQualityLevel \"3\"\nQualityUp [up] 933,200 80x80\nQualityDown [down] 933,67 80x80\nvolume 0\n",
            Play(Options, Sound, "wait 0.1"));
        Restart();
        // After the relaunch the saved setting applies before any click: the volume is already 0.
        Assert.Contains("Sound [sound off]", Play(Options, "wait 0.1"));
        Assert.Equal(0, AudioListener.volume);
        Assert.EndsWith("volume 1\n", Play(Sound, "wait 0.1"));
    }

    [Fact]
    public void QualityButtonsStepTheLevelSaveItAndQuit()
    {
        // One click on QualityUp (933,200 80x80) is enough to quit; after the relaunch the level
        // reads 4.
        Play(Options, "click 970 240", "wait 1");
        Assert.True(Application.quitCalled);
        Restart();
        Assert.Contains("QualityLevel \"4\"", Play(Options, "wait 0.1"));
        // Two frames of the click run the down button, which quits at once without a wait.
        Play("click 970 100");
        Assert.True(Application.quitCalled);
        Restart();
        Assert.Contains("QualityLevel \"3\"", Play(Options, "wait 0.1"));
    }

    [Fact]
    public void APullCountsDownThenBurnsOutThenDrivesWithTheTaps()
    {
        Play(Start, "wait 4.1", Tap, Tap);
        Assert.Equal(0, game.transform.position.x);
        Assert.InRange(game.tractorRotation.transform.rotation.eulerAngles.z, 340, 350);
        string screen = Play(Tap, Tap, "wait 1");
        Assert.False(game.burnOut);
        // Mid-pull the timer shows only the number, without the " s" of the starting text.
        Assert.Contains("TimeLeft \"118.78\"\nMetersTravelled \"" + game.meters + "\"", screen);
        Assert.True(game.meters > 1);
        Assert.Equal(game.speed, game.bigWheelLeft.speed);
        // The precision argument compares the two values rounded to two decimals.
        Assert.Equal(game.speed / 3, game.engineSound.volume, 0.01);
        Assert.True(game.wS1.maxEmission > 0);
    }

    [Fact]
    public void APullEndsInAFullPullOrATimeOutRankedInTheList()
    {
        Play(Start, "wait 4.1");
        while (!game.showEndscreen)
            Play(Tap);
        string screen = Play(Tap, "wait 0.5");
        Assert.Contains("Finished \"Full Pull!\"\nScore \"" + game.saveData.Scores[0].score + " s left\"", screen);
        Assert.Contains("Highscore1 \"1. " + game.saveData.Scores[0].score + " s left\"", Play("wait 0.5", Tap, "wait 5"));

        Play(Start, "wait 4.1", Tap, Tap, Tap, Tap);
        // Tapping only once per 0.45 s wait is the pace at which this pull ends with the time
        // running out.
        while (!game.showEndscreen)
            Play(Tap, "wait 0.45");
        screen = Play("wait 1", Tap, "wait 5");
        Assert.Contains("Finished \"Time ran out!\"", screen);
        Restart();
        // Both runs are saved, and the full pull ranks above the distance.
        Assert.Matches("Highscore1 \"1. [0-9.]+ s left\"\nHighscore2 \"2. [0-9.]+ m\"\n", Play("wait 5"));
    }

    [Fact]
    public void AStallAfterTheBurnoutAbandonsThePullWithNoScore()
    {
        Play(Start, "wait 4.1");
        // Five seconds with no taps still shows the in-game GUI.
        Assert.Contains("TimeLeft", Play("wait 5"));
        string screen = Play(Tap, Tap, Tap, Tap, "wait 4");
        Assert.Contains("Highscore1 \"1. 0 m\"", screen);
        Assert.DoesNotContain("TimeLeft", screen);
        // The abandoned pull leaves no first score key in the preferences.
        Assert.False(PlayerPrefs.HasKey("1HS"));
        Assert.Contains("TimeLeft \"120.00 s\"", Play(Start, "wait 0.5"));
    }

    [Fact]
    public void TheHighscoreTableKeepsItsFiveSlotsBetweenRuns()
    {
        Play("wait 0.1");
        // Scores are added straight to the table, and ExitGame saves them.
        game.AddScore(100, false);
        game.AddScore(30.5f, true);
        game.ExitGame();
        Assert.False(PlayerPrefs.HasKey("3HS"));
        Restart();
        // Empty slots after the two saved scores still show as "0 m".
        Assert.Contains("Highscore1 \"1. 30.5 s left\"\nHighscore2 \"2. 100 m\"\nHighscore3 \"3. 0 m\"\n", Play("wait 5"));
    }

    [Fact]
    public void ResetScoreZeroesTheSavedSlots()
    {
        File.WriteAllText(prefs, "1HS=80\n1FP=1\n");
        // The flag is set before the first frame, so the game sees it at start.
        game.resetScore = true;
        Play("wait 0.1");
        Restart();
        Assert.Contains("Highscore1 \"1. 0 m\"", Play("wait 5"));
    }

    [Fact]
    public void TheShadowCopiesTheMetres()
    {
        Play(Start);
        // The text is set directly, and the frames of the next wait copy it to the shadow.
        game.MetersTravelled.text = "7.5";
        Assert.Contains("MetersTravelled \"7.5\"\nMetersShadow \"7.5\"", Play("wait 0.1"));
    }

    [Fact]
    public void TheCameraRotationIsClearedEveryFrame()
    {
        game.mainCamera.transform.rotation = Quaternion.Euler(10, 20, 30);
        Play("wait 0.1");
        Assert.Equal(Quaternion.identity, game.mainCamera.transform.rotation);
    }

    [Fact]
    public void AddScoreRanksFullPullsByTimeLeftAboveDistancesAndDropsTheFifth()
    {
        Play("wait 0.1");
        game.AddScore(200, false);
        game.AddScore(300, false);
        game.AddScore(40, true);
        game.AddScore(60, true);
        game.AddScore(500, false);
        game.AddScore(50, true);
        // Full pulls rank by time left, highest first, above all distances; distances rank by
        // metres. Only five are kept, so 200 m is dropped.
        Assert.Equal(new[] { "60 True", "50 True", "40 True", "500 False", "300 False" },
            game.saveData.Scores.Select(s => s.score + " " + s.fullPull));
    }
}
