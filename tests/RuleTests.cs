// The rules the game rests on: scoring, game over and bests, ammo, aim clamp, difficulty, menu back,
// the free-version limit and the time format.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Score events are fed straight into the static Score and DifficultyController state on a running
/// level instead of being played out, with the God object's transform as the argument.
/// </summary>
public class RuleTests : Playing
{
    /// <summary>
    /// Progress is compared to 4 decimals, because fractions such as 0.8 come from float sums.
    /// </summary>
    static void Expect(int score, int multiplier, float progress)
    {
        Assert.Equal(score, Score.getCurrentScore());
        Assert.Equal(multiplier, Score.getMultiplier());
        Assert.Equal(progress, Score.getMultiplierProgressFraction(), 4);
    }

    [Fact]
    public void KillsCountTimesTheMultiplierMissesCost()
    {
        StartGame();
        Transform t = GameObject.Find("God").transform;
        // A miss costs 5 at multiplier 1 and leaves progress at 0; each kill then adds 10 and 0.2
        // of progress, giving -5 + 4 × 10 = 35 and 0.8.
        Score.missedShot(t);
        Expect(-5, 1, 0);
        for (int i = 0; i < 4; i++) Score.soldierKilled(t);
        Expect(35, 1, 0.8f);
        Do("wait 0.02");
        // The popups are coloured by sign: the -5 text has green 0.4, while every +10 has 0.9.
        Assert.Equal(0.4f, All<PointsAddedController>().Single(p => p.guiText.text == "-5").guiText.material.color.g);
        Assert.All(All<PointsAddedController>().Where(p => p.guiText.text == "+10"), p => Assert.Equal(0.9f, p.guiText.material.color.g));
        // A missed heli costs no points but empties the progress bar.
        Score.missedHeli(t);
        Expect(35, 1, 0);
        // The fifth kill fills the bar, and it still scores at ×1: 35 + 50 = 85, after which the
        // multiplier becomes 2 with progress reset.
        for (int i = 0; i < 5; i++) Score.soldierKilled(t);
        Expect(85, 2, 0);
        // At ×2 a heli adds 50 and 0.2 of progress.
        Score.heliDestroyed(t);
        Expect(135, 2, 0.2f);
        Score.missedBomber(t);
        Expect(135, 2, 0);
        // The bomb and the miss net +25 together, and the miss drops the multiplier by one step,
        // while maxMultiplier keeps the highest value reached.
        Score.bombDestroyed(t);
        Score.missedShot(t);
        Expect(160, 1, 0);
        Assert.Equal(2, Score.maxMultiplier);
        // 500 parachute hits stop the multiplier at 99, and one miss takes it to 98 while the
        // maximum stays 99.
        for (int i = 0; i < 500; i++) Score.parachuteHit(t);
        Assert.Equal(99, Score.getMultiplier());
        Score.missedShot(t);
        Assert.Equal(98, Score.getMultiplier());
        Assert.Equal(99, Score.maxMultiplier);
    }

    [Fact]
    public void TheGameEndsOnceAndOnlyBetterBestsAreSaved()
    {
        StartGame();
        Transform t = GameObject.Find("God").transform;
        // The first game scores 90 from these three events.
        Score.bomberDestroyed(t);
        Score.soldierWithoutParachuteKilled(t);
        Score.soldierWithoutParachuteKilled(t);
        Do("wait 2");
        // Calling showScoreOverlay after about 2 seconds freezes survivedTime.
        Score.showScoreOverlay();
        float survived = Score.survivedTime, at = Score.getScoreOverlayTime();
        Assert.True(Score.isShowingScore());
        Assert.InRange(survived, 2f, 3f);
        // A second call a second later changes neither the time nor the overlay stamp, so the game
        // ends only once.
        Do("wait 1");
        Score.showScoreOverlay();
        Assert.Equal(survived, Score.survivedTime);
        Assert.Equal(at, Score.getScoreOverlayTime());

        // The second game scores only 10 and lasts less, so the saved bests still hold the first
        // game's points, time and 2.
        StartGame();
        Score.soldierKilled(GameObject.Find("God").transform);
        Score.showScoreOverlay();
        Assert.Equal(90, PlayerPrefs.GetInt("highscorePoints"));
        Assert.Equal(survived, PlayerPrefs.GetFloat("highscoreDuration"), 3);
        Assert.Equal(2, PlayerPrefs.GetInt("highscoreDouble"));
    }

    // Fires n times with Jump, one shot every other frame; gives the missiles made.
    static int Burst(int n)
    {
        int before = All<MissileController>().Length;
        for (int i = 0; i < n; i++) Do("jump", "wait 0.02");
        return All<MissileController>().Length - before;
    }

    [Fact]
    public void TenRoundsThenOverheatOneBackEveryInterval()
    {
        StartGame();
        FireTouch fire = All<FireTouch>()[0];
        // Aiming up and waiting 5 seconds refills the ammo; the loop then waits, for at most 50
        // steps, until a refill lands on the current frame, so later refill times are known.
        Do("mouse 480 400", "wait 5");
        for (int i = 0; i < 50 && Time.time != fire.lastAmmoIncreaseTime; i++) Do("wait 0.02");
        // All ten rounds fire, and the eleventh makes no missile and plays the overheat sound.
        Assert.Equal(10, Burst(10));
        Assert.False(Sounding("overheat"));
        Assert.Equal(0, Burst(1));
        Assert.True(Sounding("overheat"));
        Do("wait 2.66"); // four refills: 0.76 s apart from the last one before the burst
        Assert.Equal(4, Burst(6));
    }

    [Fact]
    public void TheAimStopsAtItsClamp()
    {
        StartGame();
        // The far right mouse edge gives -66 degrees and the far left gives 66.
        Do("mouse 959 0", "wait 0.1");
        Assert.Equal(-66f, AimTouch.ANGLE);
        Do("mouse 0 0", "wait 0.1");
        Assert.Equal(66f, AimTouch.ANGLE);

        StartGame(RuntimePlatform.Android);
        // On Android the axis turns the aim over time, and 3 seconds is enough to reach each
        // clamp.
        Do("axis 1", "wait 3");
        Assert.Equal(-66f, AimTouch.ANGLE);
        Do("axis -1", "wait 3");
        Assert.Equal(66f, AimTouch.ANGLE);
    }

    [Fact]
    public void ThePaceRampsToItsFinalsAndWavesComeAt120s()
    {
        StartGame();
        Do("wait 95");
        Assert.Equal(0.5f, DifficultyController.planeItvl, 4);
        Assert.InRange(DifficultyController.ammoIncreaseItvl, 0.73f, 0.74f);
        Assert.True(DifficultyController.heliSpeed > 1500f && DifficultyController.bomberSpeed > 2250f && DifficultyController.parachuteSpeed < -6f);
        Assert.False(Sounding("ambientStress"));
        // The stress music marks the 120-second wave, which multiplies planeItvl by 0.85 and sets
        // bomberPerc to 0.
        WaitFor(() => Sounding("ambientStress"), 30);
        Assert.InRange(DifficultyController.timeCounter, 120f, 120.2f);
        Assert.Equal(0.5f * 0.85f, DifficultyController.planeItvl, 4);
        Assert.Equal(0f, DifficultyController.bomberPerc);
        // 200 seconds later every speed and the ammo interval sit at their final values.
        Do("wait 200");
        Assert.Equal(2500f, DifficultyController.heliSpeed);
        Assert.Equal(3500f, DifficultyController.bomberSpeed);
        Assert.Equal(-20f, DifficultyController.parachuteSpeed);
        Assert.Equal(0.25f, DifficultyController.ammoIncreaseItvl);
    }

    [Fact]
    public void BackReturnsToTheMainMenuFromEveryScreen()
    {
        Start();
        // Each pair names a screen and an object seen only there; GetFull has no menu button, so
        // it is opened by a direct call.
        foreach (string[] s in new[] { new[] { "Options", "Sound" }, new[] { "Highscores", "Best" }, new[] { "Tutorial", "TutorialScreen" }, new[] { "GetFull", "GetFull" } })
        {
            if (s[0] == "GetFull") MenuManager.showGetFull(); else Do("click " + s[0]);
            Assert.True(Shown(s[1]) && !Shown("Play"), s[0]);
            // Screens without a Back button are left through doBack.
            if (Shown("Back")) Do("click Back"); else MenuManager.doBack();
            Do("wait 0.1");
            Assert.Equal(MenuManager.MAIN_MENU, MenuManager.state);
            Assert.False(Shown(s[1]) || Shown("Back"), s[0]);
            foreach (string b in new[] { "Play", "Tutorial", "Options", "Highscores" }) Assert.True(Shown(b), s[0] + ": " + b);
        }
    }

    [Fact]
    public void TheFreeVersionStopsAfterItsPlays()
    {
        // FREE_VERSION is static, so it is reset in finally and the later tests see false.
        Config.FREE_VERSION = true;
        try
        {
            // This first start creates the data folder, so that the playCount write lands in this
            // test's folder before the next start reads it.
            Start(); // for the data folder
            // At the limit the credits show 0 and Play opens GetFull; one play below the limit
            // leaves 1 credit and Play reaches the tutorial.
            PlayerPrefs.SetInt("playCount", Config.MAX_FREE_PLAYS);
            Start();
            Assert.Equal("Credits: 0", Text("Credits"));
            Do("click Play");
            Assert.True(Shown("GetFull") && !Shown("TutorialScreen") && !Shown("Play"));
            Do("click Back");
            Assert.True(Shown("Play") && !Shown("GetFull"));

            PlayerPrefs.SetInt("playCount", Config.MAX_FREE_PLAYS - 1);
            Start();
            Assert.Equal("Credits: 1", Text("Credits"));
            Do("click Play");
            Assert.True(Shown("TutorialScreen") && !Shown("GetFull"));
        }
        finally
        {
            Config.FREE_VERSION = false;
        }
    }

    [Fact]
    public void TimesShowAsMinutesSecondsTenths()
    {
        Assert.Equal("01:23.4", ResultPresenter.convertTimeToString(83.45f));
        Assert.Equal("00:00.0", ResultPresenter.convertTimeToString(0f));
        // 59.99 gives 59.9 rather than 01:00.0, so tenths are cut, not rounded; minutes past nine
        // take both digits, as 605 seconds gives 10:05.0.
        Assert.Equal("00:59.9", ResultPresenter.convertTimeToString(59.99f));
        Assert.Equal("10:05.0", ResultPresenter.convertTimeToString(605f));
    }
}
