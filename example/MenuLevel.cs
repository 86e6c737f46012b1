// Lays out SceneMenu: the menu camera, the soldier, and every button and text that MenuManager finds.
using UnityEngine;

public static class MenuLevel
{
    const float CameraSize = 10;

    public static void Build()
    {
        GameObject cam = Make.Camera(0, 0, CameraSize);
        cam.AddComponent<AudioSource>();
        cam.AddComponent<MenuSound>();
        cam.AddComponent<GenerateOnTouch>();
        cam.AddComponent<MenuManager>();

        GameObject soldier = new GameObject("SoldierMenu");
        soldier.AddComponent<Animation>();
        soldier.AddComponent<MenuSoldier>();
        soldier.AddComponent<SoldierMenu>();

        // Main screen: one column of 256x64 buttons with gaps between them.
        Make.Texture("Play", 0.5f, 0.62f, 1, 256, 64).AddComponent<PlayMouse>();
        Make.Texture("Tutorial", 0.5f, 0.49f, 1, 256, 64).AddComponent<TutorialMouse>();
        Make.Texture("Options", 0.5f, 0.36f, 1, 256, 64).AddComponent<OptionsMouse>();
        Make.Texture("Highscores", 0.5f, 0.23f, 1, 256, 64).AddComponent<HighscoresMouse>();
        Make.Texture("TutorialScreen", 0.5f, 0.5f, 5, 0, 0, false).AddComponent<TutorialScreenMouse>();

        // Game modes: hidden, reached by a touch through GenerateOnTouch's raycast along the bottom left.
        Mode("Survival", 0.1f).AddComponent<EasyMouse>();
        Mode("TimeAttack", 0.2f).AddComponent<MediumMouse>();
        Mode("Hard", 0.3f).AddComponent<HardMouse>();
        Make.Text("GameModeNotAvailable", 0.5f, 0.8f, "GAME MODE NOT AVAILABLE", true, false).AddComponent<GameModeNotAvailable>();

        // Options screen.
        Make.Texture("Openfeint", 0.4f, 0.6f, 1, 256, 64).AddComponent<OFMouse>();
        Toggle("OpenfeintOnOff", 0.6f).AddComponent<OFMouse>();
        Make.Texture("Sound", 0.4f, 0.45f, 1, 256, 64).AddComponent<SoundMouse>();
        Toggle("SoundOnOff", 0.45f).AddComponent<SoundMouse>();
        Make.Texture("Back", 0.5f, 0.12f, 1, 192, 64).AddComponent<Backmouse>();

        // Highscores screen: a title, then value (with its shadow) and unit per row.
        Make.Texture("Best", 0.5f, 0.8f, 1, 320, 64);
        Best("BestScore", 0.62f, "POINTS");
        Best("BestDuration", 0.5f, "SURVIVED");
        Best("BestDouble", 0.38f, "DOUBLE KILLS");

        Make.Text("Loading", 0.5f, 0.5f, "LOADING...");
        Make.Text("Credits", 0.85f, 0.95f, "", false).AddComponent<CreditsController>();
        Make.Text("CreditsBg", 0.853f, 0.947f, "", false);

        // Get Full screen (free version with its plays used up).
        GameObject getFull = Make.Texture("GetFull", 0.5f, 0.55f, 2, 288, 288, false);
        getFull.AddComponent<GetFullMouse>();
        getFull.AddComponent<DimensionerFractionTutorialWithIpad>();
        Make.Texture("GetFullBg", 0.5f, 0.55f, 1, 320, 320, false);
    }

    // A hidden game-mode button at the bottom-left viewport spot (x, 0.1), with a box collider
    // (64 px at 640 px high) placed in world space at the same spot of the menu camera's view.
    static GameObject Mode(string name, float x)
    {
        GameObject go = Make.Texture(name, x, 0.1f, 1, 64, 64, false);
        float aspect = (float) Screen.width / Screen.height;
        Vector3 world = new Vector3((x - 0.5f) * 2 * CameraSize * aspect, (0.1f - 0.5f) * 2 * CameraSize, 0);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = world - go.transform.position;
        box.size = new Vector3(2, 2, 2);
        return go;
    }

    // An on/off square right of its option, sized by DimensionerFraction.
    static GameObject Toggle(string name, float y)
    {
        GameObject go = Make.Texture(name, 0.65f, y, 1, 64, 64, false);
        go.AddComponent<DimensionerFraction>().DIMENSION = 0.1f;
        return go;
    }

    static void Best(string name, float y, string unit)
    {
        Make.Text(name, 0.6f, y, "0", false);
        Make.Text(name + "Bg", 0.603f, y - 0.004f, "0", false);
        Make.Text(name + "Units", 0.4f, y, unit, false);
    }
}
