// Plays the game through the host as a player would: each test starts the host on a data folder
// of its own, types commands and looks at what the player would see or what is saved.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Playing
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "cannon-game-tests", Guid.NewGuid().ToString("N"));

    protected void Start(RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "Resources", "Sounds"))) dir = Path.GetDirectoryName(dir);
        Host.Start(platform, 1, data, Path.Combine(dir, "Resources"));
    }

    // Starts the game level from the menu, paging through the first-time tutorial.
    protected void StartGame(RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
    {
        Start(platform);
        Do("click Play", "click TutorialScreen", "click TutorialScreen", "wait 1");
        Assert.Equal("Scene1_filetes", Application.loadedLevelName);
    }

    protected static string Do(params string[] commands)
    {
        return string.Join("\n", commands.Select(Host.Do));
    }

    // Waits until the condition holds, at most the given seconds.
    protected static void WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Do("wait 0.1");
        Assert.True(condition(), "waited " + seconds + " s");
    }

    protected static bool Shown(string name)
    {
        return Do("show").Split('\n').Any(line => line.StartsWith(name + ": "));
    }

    protected static string Texture(string name)
    {
        return GameObject.Find(name).guiTexture.texture.name;
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).guiText.text;
    }

    protected static bool Sounding(string clip)
    {
        return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Any(a => a.isPlaying && a.clip && a.clip.name == clip);
    }

    protected static T[] All<T>() where T : Component
    {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    // Aims with the mouse so that a missile meets the target (plus an offset) and clicks.
    protected static void FireAt(Transform target, Vector3 offset)
    {
        Vector3 pivot = GameObject.Find("canhao/canhaoPontaJ1").transform.position;
        Vector3 velocity = target.rigidbody ? target.rigidbody.velocity : Vector3.zero;
        Vector3 aim = target.position + offset;
        for (int i = 0; i < 5; i++)
        {
            float flight = ((aim - pivot).magnitude - 14f) / 80f;
            aim = target.position + offset + velocity * (flight + 0.02f);
        }
        Vector3 direction = (aim - pivot).normalized;
        Input.mousePosition = new Vector3(480 + direction.x * 150, 120 + direction.y * 150, 0);
        Do("press", "wait 1");
    }
}
