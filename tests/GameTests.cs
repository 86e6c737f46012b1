// The game level, as a player plays it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh game with StartGame or Start and drives it through Do steps such as
/// "wait", "mouse", "click" and "touch". It then checks the outcome through static state such as
/// Score, AimTouch.ANGLE, DifficultyController and Time, or through helpers such as Sounding,
/// Shown, Text and Texture.
/// </summary>
public class GameTests : Playing
{
    [Fact]
    public void TheCannonOpensThenTheMusicThenTheAircraftCome()
    {
        StartGame();
        Assert.True(Sounding("buildCannon"));
        Assert.False(Sounding("ambientSound2"));
        Do("wait 1");
        // The opening cannon sound plays at once. The ambient music is only heard after one
        // second, and no helicopter exists yet at that point.
        Assert.True(Sounding("ambientSound2"));
        Assert.Empty(All<HelicopterController>());
        // Either aircraft type counts, so the test passes as soon as a helicopter or a bomber
        // appears within two more seconds.
        WaitFor(() => All<HelicopterController>().Length + All<BomberController>().Length > 0, 2);
    }

    [Fact]
    public void TheCannonTurnsWithTheMouseOnADesktopAndTheJoystickOnADevice()
    {
        StartGame();
        Do("mouse 780 420", "wait 0.1");
        // Aiming at 780, 420 gives -45 degrees, checked to 2 decimal places. The barrel's
        // eulerAngles come back in [0, 360), so its z reads as 225, checked to 1 decimal place.
        Assert.Equal(-45f, AimTouch.ANGLE, 2);
        Assert.Equal(225f, GameObject.Find("canhao/canhaoPontaJ1").transform.eulerAngles.z, 1);

        // The second start runs as Android. There the joystick axis turns the cannon one way and
        // 50 repeated touch moves at 190, 96 turn it past -20 degrees.
        StartGame(RuntimePlatform.Android);
        Do("axis -1", "wait 0.5");
        Assert.True(AimTouch.ANGLE > 20f);
        Do(Enumerable.Repeat("touch 190 96 moved", 50).ToArray());
        Assert.True(AimTouch.ANGLE < -20f);
    }

    [Fact]
    public void FiringTakesRoundsUntilTheCannonOverheats()
    {
        StartGame();
        Do("mouse 480 400", "press");
        Assert.Single(All<MissileController>());
        Assert.True(Sounding("shot4"));
        // The first press plus eight jump steps, nine shots in all, leave the cannon without the
        // overheat sound. Four more shots and half a second bring both the sound and the
        // CannonOverHeating image.
        for (int i = 0; i < 8; i++) Do("jump", "wait 0.02");
        Assert.False(Sounding("overheat"));
        for (int i = 0; i < 4; i++) Do("jump", "wait 0.02");
        Do("wait 0.5");
        Assert.True(Sounding("overheat"));
        Assert.True(Shown("CannonOverHeating"));

        StartGame(RuntimePlatform.Android);
        // On Android, a touch that begins at 816, 96 fires one missile.
        Do("touch 816 96 began");
        Assert.Single(All<MissileController>());
    }

    [Fact]
    public void HelicoptersDropParatroopersAndBombersDropBombsAtTheCannon()
    {
        StartGame();
        // The test waits up to 20 s for a paratrooper with its parachute open: it has jumped and
        // its body has gravity off. That body's vertical speed must then equal parachuteSpeed
        // exactly.
        WaitFor(() => All<SoldierController>().Any(s => s.hasJumped && s.rigidbody && !s.rigidbody.useGravity), 20);
        SoldierController floating = All<SoldierController>().First(s => s.hasJumped && !s.rigidbody.useGravity);
        Assert.Equal(DifficultyController.parachuteSpeed, floating.rigidbody.velocity.y);

        // The later waits rely on this setting to bring a bomber that drops its bomb.
        DifficultyController.bomberPerc = 1f;
        WaitFor(() => All<BomberController>().Any(b => b.hasDropped), 10);
        Transform bomb = All<BomberController>().First(b => b.hasDropped).bomb;
        Vector3 towardCannon = new Vector3(0, 0, Scenario.ACTION_Z) - bomb.position;
        // The bomb's velocity must point within 1 degree of the line from the bomb to (0, 0,
        // ACTION_Z).
        Assert.True(Vector3.Angle(bomb.rigidbody.velocity, towardCannon) < 1f);
        Assert.True(bomb.audio.isPlaying && bomb.audio.clip.name == "bomb");
    }

    [Fact]
    public void ShootingHelicoptersAndParatroopersScoresAndMissingCosts()
    {
        StartGame();
        WaitFor(() => All<HelicopterController>().Length > 0, 3);
        FireAt(All<HelicopterController>()[0].transform, Vector3.zero);
        Assert.Equal(1, Score.helisHit);
        // One helicopter hit shows 25 points, as the tens digit 2 and the units digit 5.
        Assert.Equal("2", Texture("ScoreTens"));
        Assert.Equal("5", Texture("ScoreUnits"));

        // The paratrooper must still be above y = 20, so that both the shot 14 units above it and
        // the later one 2 units above it can reach it.
        WaitFor(() => All<SoldierController>().Any(s => s.hasJumped && s.rigidbody && !s.rigidbody.useGravity && s.transform.position.y > 20), 15);
        SoldierController soldier = All<SoldierController>().First(s => s.hasJumped && !s.rigidbody.useGravity && s.transform.position.y > 20);
        FireAt(soldier.transform, new Vector3(0, 14, 0));
        Assert.Equal(1, Score.parachutesHit);
        Assert.Contains(All<KillTextController>(), k => k.guiText.text == "CRUEL");
        FireAt(soldier.transform, new Vector3(0, 2, 0));
        Assert.Equal(1, Score.doubleHits);
        // The expected total of 50 is written as 25 + 5 + 20, for the helicopter, the parachute
        // hit and the double hit.
        Assert.Equal(25 + 5 + 20, Score.getCurrentScore());

        int before = Score.getCurrentScore();
        // Low to the left, under the aircraft, once no paratrooper falls on that side.
        WaitFor(() => !All<SoldierController>().Any(x => x.hasJumped && x.collider && x.transform.position.x < 0), 20);
        Do("mouse 250 130");
        Do("press", "wait 0.9");
        Assert.Equal(before - 5, Score.getCurrentScore());
        Assert.Contains(All<PointsAddedController>(), p => p.guiText.text == "-5");
    }

    [Fact]
    public void ShootingBombersAndBombsScores()
    {
        StartGame();
        DifficultyController.bomberPerc = 1f;
        WaitFor(() => All<BomberController>().Any(b => b.hasDropped), 10);
        BomberController bomber = All<BomberController>().First(b => b.hasDropped);
        FireAt(bomber.bomb, Vector3.zero);
        Assert.Equal(1, Score.bombsHit);
        FireAt(bomber.transform, Vector3.zero);
        Assert.Equal(1, Score.bombersHit);
        // The bomb hit and the bomber hit together give 15 + 50 = 65 points.
        Assert.Equal(15 + 50, Score.getCurrentScore());
    }

    [Fact]
    public void FourLandedParatroopersStormTheCannon()
    {
        StartGame();
        // Nobody fires in this test, so the game runs for up to 300 s until the score screen
        // shows. By then at least four soldiers must be within 20 units of the cannon.
        WaitFor(Score.isShowingScore, 300);
        Vector3 cannon = GameObject.Find("canhao").transform.position;
        Assert.True(All<SoldierController>().Count(s => Vector3.Distance(s.transform.position, cannon) < 20f) >= 4);
        Assert.True(Sounding("attackCannon"));
        Assert.True(Sounding("gameOver"));
        Do("wait 2");
        Assert.True(Shown("ResultRetry"));
    }

    [Fact]
    public void ABombOnTheCannonEndsTheGame()
    {
        StartGame();
        DifficultyController.bomberPerc = 1f;
        // With bombers only, the game ends within 30 s. By then the cannon has lost its collider
        // and no bomb or bomber is left.
        WaitFor(Score.isShowingScore, 30);
        Assert.False(GameObject.Find("canhao").GetComponent<Collider>());
        Assert.Empty(All<BombController>());
        Assert.Empty(All<BomberController>());
    }

    [Fact]
    public void ResultsCountUpSaveTheBestsAndLeadToRetryOrTheMenu()
    {
        StartGame();
        WaitFor(() => All<HelicopterController>().Length > 0, 3);
        FireAt(All<HelicopterController>()[0].transform, Vector3.zero);
        DifficultyController.bomberPerc = 1f;
        WaitFor(Score.isShowingScore, 30);
        // The three-second wait lets the result counters finish before their texts are read.
        Do("wait 3");
        Assert.Equal("25", Text("ResultPointCount"));
        Assert.Equal("1", Text("ResultStatsHelisCount"));
        Assert.Equal(ResultPresenter.convertTimeToString(Score.survivedTime), Text("ResultTimeCount"));
        Assert.True(Sounding("Paratroopers Game Over"));
        // The 25 points become the saved best, and the Highscores screen then shows them.
        Assert.Equal(25, Score.getHighscorePoints());

        Do("click ResultMenu", "wait 0.1", "click Highscores");
        Assert.Equal("25", Text("BestScore"));

        // The second game gets no shots. Retry must reload Scene1_filetes with the score back at 0
        // and the score screen hidden.
        Do("click Back", "click Play", "wait 1");
        DifficultyController.bomberPerc = 1f;
        WaitFor(Score.isShowingScore, 30);
        Do("wait 3");
        Assert.True(Shown("ResultRetry"));
        Do("click ResultRetry", "wait 0.1");
        Assert.Equal("Scene1_filetes", Application.loadedLevelName);
        Assert.False(Score.isShowingScore());
        Assert.Equal(0, Score.getCurrentScore());
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndLeadsToTheMenu()
    {
        StartGame();
        Do("click PauseButton", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PauseResume"));
        Assert.True(Sounding("Paratroopers Pause Game"));
        float paused = Time.time;
        Do("wait 1");
        // Time.time does not move during the paused second, because the deltaTime of each frame is
        // 0.02 × timeScale, and timeScale is 0.
        Assert.Equal(paused, Time.time);
        Do("click PauseResume", "wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Sounding("Paratroopers Pause Game"));
        // A touch on the pause button while the resume still fades out pauses for good.
        Do("click PauseButton", "wait 0.5", "click PauseResume", "wait 0.5", "touch 902 589 began", "wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PauseBg") && Shown("PauseResume"));
        Do("click PauseMainMenu", "wait 0.1");
        Assert.Equal("SceneMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheSoundToggleInTheGameStopsTheMusicAndIsKept()
    {
        StartGame();
        Do("wait 1");
        Do("click SoundToggle");
        Assert.Equal("SoundOff", Texture("SoundToggle"));
        Assert.False(Sounding("ambientSound2"));
        // Turning the sound off stores 0 under "sound", and the file keeps it from then on.
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Do("click SoundToggle");
        Assert.True(Sounding("ambientSound2"));
    }

    [Fact]
    public void AchievementsAreKeptOnTheDevice()
    {
        Start();
        OpenFeintAndroid.setAchievement(OpenFeintAndroid._SURVIVOR);
        // The second Start begins a new run. The achievement set in the first run must still be
        // there, while one that was never set stays absent.
        Start();
        Assert.True(OpenFeintAndroid.hasAchievement(OpenFeintAndroid._SURVIVOR));
        Assert.False(OpenFeintAndroid.hasAchievement(OpenFeintAndroid._NO_MERCY));
    }

    [Fact]
    public void CamerasFollowThePlayer()
    {
        Start();
        GameObject player = new GameObject("Jeep");
        player.tag = "Player";
        player.transform.position = new Vector3(10, 0, 0);
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Transform attached = new GameObject("AttachedCamera").AddComponent<CameraAttached>().transform;
        Transform follow = new GameObject("FollowCamera").AddComponent<CameraFollow>().transform;
        Do("wait 0.1");
        // Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0). So (5, 2.5, 0) is five units
        // behind the jeep at x = 10 and 2.5 units above it, and the attached camera must be there
        // within 0.01.
        Assert.True(Vector3.Distance(new Vector3(5, 2.5f, 0), attached.position) < 0.01f);
        Do("wait 5");
        // After five seconds the following camera must be within 0.5 units of the attached one.
        Assert.True(Vector3.Distance(attached.position, follow.position) < 0.5f);
    }
}
