// The menu, as a player goes through it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test gets its own data folder from Playing, and calling Start again inside one test starts
/// the host on that same folder, so whatever the first run saved is what the second run reads.
/// </summary>
public class MenuTests : Playing
{
    [Fact]
    public void MainMenuShowsItsButtonsAndPlaysItsMusic()
    {
        Start();
        // The show command lists each visible object as a line starting with its name and a colon,
        // which is what Shown searches; the Main Camera line is expected to carry the name of the
        // clip it plays.
        string shown = Do("show");
        foreach (string button in new[] { "Play", "Tutorial", "Options", "Highscores" }) Assert.Contains(button + ": ", shown);
        Assert.Contains("Main Camera: Paratroopers Starting Game", shown);

        // Texts of one size keep their own colours.
        GUIText red = new GameObject("Red").AddComponent<GUIText>(), green = new GameObject("Green").AddComponent<GUIText>();
        // Each text gets its own TextScaler with a different colour in its c field, and the short
        // wait lets the scalers apply them before the materials are read.
        red.gameObject.AddComponent<TextScaler>().c = new Color(1, 0, 0, 1);
        green.gameObject.AddComponent<TextScaler>().c = new Color(0, 1, 0, 1);
        Do("wait 0.02");
        // If both texts ended up with one shared material, the later colour would overwrite the
        // first, so checking red on one and green on the other catches that.
        Assert.Equal(1f, red.material.color.r);
        Assert.Equal(1f, green.material.color.g);
    }

    [Fact]
    public void PlayShowsTheTutorialTheFirstTimeThenLoadsTheGame()
    {
        Start();
        Do("click Play");
        Assert.Equal("p1full", Texture("TutorialScreen"));
        // The click after 5 seconds turns to page two, and page two then closes by itself within
        // the next 4.1 seconds, after which Loading shows.
        Do("wait 5", "click TutorialScreen", "wait 2");
        Assert.Equal("p2full", Texture("TutorialScreen"));
        Do("wait 4.1");
        Assert.False(Shown("TutorialScreen"));
        Assert.True(Shown("Loading"));
        // Do returns the host's output for the wait, which names the level once it loads.
        Assert.Equal("level Scene1_filetes", Do("wait 1"));

        // The second run reads the same folder, so the tutorial counts as seen and Play goes
        // straight to Loading.
        Start();
        Do("click Play");
        Assert.False(Shown("TutorialScreen"));
        Assert.True(Shown("Loading"));
    }

    [Fact]
    public void TutorialShowsTwoPagesThenReturnsToTheMenu()
    {
        Start();
        Do("click Tutorial");
        Assert.Equal("p1full", Texture("TutorialScreen"));
        Assert.False(Shown("Play"));
        // Two clicks page through both pages; unlike Play, the Tutorial button returns to the menu
        // and leaves SceneMenu loaded.
        Do("click TutorialScreen", "click TutorialScreen");
        Assert.False(Shown("TutorialScreen"));
        Assert.True(Shown("Play"));
        Assert.Equal("SceneMenu", Application.loadedLevelName);
    }

    [Fact]
    public void OptionsTurnSoundAndTheOnlineFlagOnAndOffAndKeepThem()
    {
        Start();
        // Sound starts on and the online flag starts off, so one click each flips them; turning
        // sound off stops the menu music at once.
        Do("click Options", "click SoundOnOff", "click OpenfeintOnOff");
        Assert.Equal("off", Texture("SoundOnOff"));
        Assert.Equal("on", Texture("OpenfeintOnOff"));
        Assert.False(Sounding("Paratroopers Starting Game"));
        Do("click Back");
        Assert.True(Shown("Play"));

        // After the restart, both settings come back as saved, the music stays silent from the
        // start, and turning sound back on starts it without a restart.
        Start();
        Assert.False(Sounding("Paratroopers Starting Game"));
        Do("click Options");
        Assert.Equal("off", Texture("SoundOnOff"));
        Assert.Equal("on", Texture("OpenfeintOnOff"));
        Do("click SoundOnOff");
        Assert.True(Sounding("Paratroopers Starting Game"));
    }

    [Fact]
    public void HighscoresShowTheSavedBests()
    {
        Start();
        // The bests are written after start but before the screen opens, because the Highscores
        // screen reads them when it is shown.
        PlayerPrefs.SetInt("highscorePoints", 1234);
        PlayerPrefs.SetFloat("highscoreDuration", 83.45f);
        PlayerPrefs.SetInt("highscoreDouble", 3);
        Do("click Highscores");
        Assert.Equal("1234", Text("BestScore"));
        Assert.Equal("01:23.4", Text("BestDuration"));
        Assert.Equal("3", Text("BestDouble"));
        Assert.True(Shown("BestDuration"));
        Do("click Back");
        Assert.False(Shown("BestDuration"));
        Assert.True(Shown("Play"));
    }

    [Fact]
    public void OnlyTheFirstGameModeLoadsTheGame()
    {
        // Touches are in screen pixels; the mode at 288,64 only shows a notice that is gone again
        // after 3 seconds, while the one at 96,64 loads the level.
        Start(RuntimePlatform.Android);
        Do("touch 288 64 began", "wait 0.3");
        Assert.True(Shown("GameModeNotAvailable"));
        Do("wait 3");
        Assert.False(Shown("GameModeNotAvailable"));
        Do("touch 96 64 began", "wait 0.1");
        Assert.Equal("Scene1_filetes", Application.loadedLevelName);
    }

    [Fact]
    public void AndroidBackGoesBackQuitsFromTheMainMenuAndPausesTheGame()
    {
        Start(RuntimePlatform.Android);
        // On Android, escape from Options returns to the menu, and escape on the main menu makes
        // the host report that the game quit.
        Do("wait 1", "click Options", "key escape");
        Assert.True(Shown("Play"));
        Assert.Contains("the game quit", Do("wait 1", "key escape"));

        StartGame(RuntimePlatform.Android);
        // In the level, escape pauses by setting the time scale to 0 and showing PauseResume; a
        // second escape restores 1 and hides it.
        Do("wait 1", "key escape", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PauseResume"));
        Do("wait 0.5", "key escape", "wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("PauseResume"));
    }

    [Fact]
    public void TouchesWorkTheMenuTheTutorialAndThePauseScreen()
    {
        Start(RuntimePlatform.Android);
        // The touch at 480,230 opens Options; because finishing the tutorial then loads the level,
        // the touch at 480,397 after leaving with 480,77 must be Play.
        Do("touch 480 230 began");
        Assert.True(Shown("SoundOnOff"));
        Do("touch 480 77 began", "touch 480 397 began");
        Assert.Equal("p1full", Texture("TutorialScreen"));
        // On the tutorial a touch anywhere, even at 10,10, turns the page.
        Do("touch 10 10 began");
        Assert.Equal("p2full", Texture("TutorialScreen"));
        Do("touch 10 10 began", "wait 1");
        Assert.Equal("Scene1_filetes", Application.loadedLevelName);

        // The touch at 902,589 pauses the level.
        Do("touch 902 589 began", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        // The hidden Exit and sound toggle behind the pause screen take no touch.
        Assert.DoesNotContain("quit", Do("touch 480 160 began", "touch 57 589 began"));
        // Sound is still on, so the touch on the covered sound toggle was ignored.
        Assert.True(Config.sound);
        Do("touch 480 352 began", "wait 2");
        Assert.Equal(1f, Time.timeScale);
    }
}
