// Lays out Scene1_filetes: the camera over the battlefield, God, the plane generator, the cannon and
// its overlay, the ground, the HUD, the controls, the pause and result screens, and the prefabs.
using UnityEngine;

public static class GameLevel
{
    public static void Build()
    {
        // x -60..60, y -10..70 in view at 3:2; the action is on the plane z = 30.
        Make.Camera(0, 30, 40);

        GameObject god = new GameObject("God");
        god.AddComponent<GameSound>();
        god.AddComponent<DifficultyController>();
        Score score = god.AddComponent<Score>();
        score.pointsAddedPrefab = Prefab(PopText("PointsAdded").AddComponent<PointsAddedController>().gameObject);
        score.killTextPrefab = Prefab(PopText("KillText").AddComponent<KillTextController>().gameObject);
        god.AddComponent<Config>();

        PlaneGenerator gen = new GameObject("PlaneGenerator").AddComponent<PlaneGenerator>();
        gen.helicopter = Prefab(Helicopter());
        gen.bomber = Prefab(Bomber());
        gen.soldier = Prefab(Paratrooper());
        gen.bomb = Prefab(Bomb());

        // The cannon: its barrel pivot turns with the aim; the Blowable parts fly apart when it is destroyed.
        GameObject cannon = new GameObject("canhao");
        cannon.transform.position = new Vector3(0, 0, Scenario.ACTION_Z);
        cannon.AddComponent<Animation>();
        cannon.AddComponent<CannonInit>();
        cannon.AddComponent<CannonExploder>();
        BoxCollider cannonBox = cannon.AddComponent<BoxCollider>();
        cannonBox.isTrigger = true;
        cannonBox.center = new Vector3(0, 2, 0);
        cannonBox.size = new Vector3(6, 6, 6);
        Make.Part(cannon, "canhaoBase", 0, 1, 0, "Blowable");
        GameObject pivot = Make.Node(cannon, "canhaoPontaJ1", 0, 5, 0);
        pivot.AddComponent<CannonRoller>();
        Make.Part(pivot, "canhaoPonta", -3, 0, 0, "Blowable");

        // The overlay that glows red when the cannon overheats.
        GameObject overlay = new GameObject("canhaoOverlay");
        overlay.transform.position = new Vector3(0, 0, Scenario.ACTION_Z);
        overlay.AddComponent<Animation>();
        GameObject overlayBase = Make.Node(overlay, "canhaoBase", 0, 0, 0);
        GameObject front = Make.Node(overlayBase, "baseFrente", 0, 1, -1);
        Make.Part(front, "baseGrande1", 0, 0, 0);
        Make.Part(front, "basePequena", 0, 1, 0);
        Make.Part(Make.Node(overlayBase, "baseTraseira", 0, 1, 1), "baseGrande2", 0, 0, 0);
        GameObject overlayPivot = Make.Node(overlay, "canhaoPontaJ1", 0, 5, 0);
        overlayPivot.AddComponent<CannonRoller>();
        GameObject barrel = Make.Part(Make.Node(overlayPivot, "canhaoPontaJ2", 0, 0, 0), "canhaoBase 1", -1, 0, 0);
        Make.Part(Make.Part(barrel, "canhaoMeio", -1, 0, 0), "canhaoPonta", -1, 0, 0);

        // The ground: a wide flat trigger whose top is at y = 2, where paratroopers land.
        GameObject ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -3, Scenario.ACTION_Z);
        BoxCollider groundBox = ground.AddComponent<BoxCollider>();
        groundBox.isTrigger = true;
        groundBox.size = new Vector3(240, 10, 40);
        ground.AddComponent<LandingDetection>();

        Make.Text("CannonOverHeating", 0.5f, 0.35f, "CANNON OVERHEATING", true, false).AddComponent<CannonOverHeatController>();

        // HUD: score digits along the top, the multiplier below them (MultiplierPositioner sets their x).
        GameObject scoreBg = Make.Texture("ScoreBg", 0.5f, 0.95f, 1, 200, 40);
        GameObject multiplierBg = Make.Texture("MultiplierBg", 0.5f, 0.87f, 1, 96, 40);
        multiplierBg.AddComponent<Animation>();
        MultiplierPositioner mp = multiplierBg.AddComponent<MultiplierPositioner>();
        mp.units = MultiplierDigit("MultiplierUnits");
        mp.tens = MultiplierDigit("MultiplierTens");
        mp.xSign = MultiplierDigit("MultiplierX");
        mp.sBg = scoreBg.transform;
        mp.sHThousands = Make.Texture("ScoreHThousands", 0.5f, 0.95f, 2, 24, 32).transform;
        mp.sTThousands = Make.Texture("ScoreTThousands", 0.5f, 0.95f, 2, 24, 32).transform;
        mp.sThousands = Make.Texture("ScoreThousands", 0.5f, 0.95f, 2, 24, 32).transform;
        mp.sHundreds = Make.Texture("ScoreHundreds", 0.5f, 0.95f, 2, 24, 32).transform;
        mp.sTens = Make.Texture("ScoreTens", 0.5f, 0.95f, 2, 24, 32).transform;
        mp.sUnits = Make.Texture("ScoreUnits", 0.5f, 0.95f, 2, 24, 32).transform;

        // Device controls: joystick bottom left, fire area bottom right (AimTouch hides them on a desktop).
        Make.Texture("JoyArea", 0.15f, 0.15f, 1, 256, 128);
        Make.Texture("JoyAreaLogic", 0.15f, 0.15f, 2, 256, 128).AddComponent<AimTouch>();
        Make.Texture("JoyAreaPressed", 0.15f, 0.15f, 1, 256, 128, false);
        Make.Texture("JoyStick", 0.15f, 0.15f, 3, 64, 64);
        Make.Texture("FireArea", 0.85f, 0.15f, 1, 192, 128).AddComponent<FireTouch>().missilePrefab = Prefab(Missile());
        Make.Texture("FireAreaPressed", 0.85f, 0.15f, 1, 192, 128, false);

        // Pause: the button top right, the sound toggle top left, the pause screen over everything.
        Make.Texture("PauseBg", 0.5f, 0.5f, 5, Screen.width, Screen.height, false).AddComponent<PausePresenter>();
        Make.Texture("PauseButton", 0.94f, 0.92f, 4, 64, 64).AddComponent<PauseButtonMouse>();
        Make.Texture("PauseResume", 0.5f, 0.55f, 6, 256, 64, false).AddComponent<PauseResumeMouse>();
        Make.Texture("PauseMainMenu", 0.5f, 0.4f, 6, 256, 64, false).AddComponent<PauseMainMenuMouse>();
        Make.Texture("PauseExit", 0.5f, 0.25f, 6, 256, 64, false).AddComponent<PauseExitMouse>();
        Make.Texture("SoundToggle", 0.06f, 0.92f, 4, 64, 64).AddComponent<SoundToggle>();

        // Results: a backdrop in front of the camera, the counts, Retry and Main Menu.
        GameObject result = new GameObject("ResultBg");
        result.transform.position = new Vector3(0, 30, 0);
        result.AddComponent<MeshRenderer>();
        result.AddComponent<ResultPresenter>();
        result.AddComponent<ResultOptions>();
        Make.Text("ResultTitle", 0.5f, 0.86f, "GAME OVER");
        Make.Text("ResultPoints", 0.4f, 0.77f, "POINTS");
        Make.Text("ResultPointCount", 0.6f, 0.77f, "0");
        Make.Text("ResultTimeCount", 0.5f, 0.69f, "00:00.0");
        Stat("ResultStatsSoldiers", 0.6f, "PARATROOPERS");
        Stat("ResultStatsParachutes", 0.53f, "PARACHUTES");
        Stat("ResultStatsDouble", 0.46f, "DOUBLE KILLS");
        Stat("ResultStatsHelis", 0.39f, "HELICOPTERS");
        Stat("ResultStatsBombers", 0.32f, "BOMBERS");
        Stat("ResultStatsBombs", 0.25f, "BOMBS");
        Stat("ResultStatsMaxMultiplier", 0.18f, "MAX MULTIPLIER");
        Make.Texture("ResultRetry", 0.35f, 0.1f, 7, 192, 64).AddComponent<ResultRetryMouse>();
        Make.Texture("ResultMenu", 0.65f, 0.1f, 7, 192, 64).AddComponent<ResultMainMenuMouse>();
    }

    static Transform Prefab(GameObject go)
    {
        Player.MakePrefab(go);
        return go.transform;
    }

    // A pop-up text; its controller picks its font, so no TextScaler.
    static GameObject PopText(string name)
    {
        return Make.Text(name, 0.5f, 0.9f, "", true, false);
    }

    static Transform MultiplierDigit(string name)
    {
        GameObject go = Make.Texture(name, 0.5f, 0.87f, 2, 32, 32);
        go.AddComponent<DimensionerFraction>().DIMENSION = 0.05f;
        return go.transform;
    }

    static void Stat(string name, float y, string label)
    {
        Make.Text(name, 0.4f, y, label);
        Make.Text(name + "Count", 0.6f, y, "0");
    }

    // A flying body: mass 2 so a force of F gives F / 100 units/s, no gravity until it is hit.
    static GameObject Body(string name, Vector3 size, bool trigger)
    {
        GameObject go = new GameObject(name);
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.mass = 2;
        rb.useGravity = false;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        go.AddComponent<AudioSource>();
        return go;
    }

    // An aircraft: the flat textured plane shown in flight (Fake) and the body that breaks apart (Blowable).
    // Its box (6 high) encloses the paratrooper or bomb it carries 2 below its centre, so a missile
    // cannot hit the passenger alone.
    static GameObject Aircraft(string name, string plane, float length)
    {
        GameObject go = Body(name, new Vector3(length, 6, 4), false);
        Make.Part(go, plane, 0, 0, 0, "Fake");
        GameObject hull = Make.Part(go, name + "Body", 0, 0, 0, "Blowable");
        hull.AddComponent<Rigidbody>().isKinematic = true;
        hull.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Helicopter()
    {
        GameObject go = Aircraft("Helicopter", "HeliPlane", 8);
        Make.Part(go, "Heli_cima", 0, 2.5f, 0, "Blowable");
        go.AddComponent<HelicopterController>();
        return go;
    }

    static GameObject Bomber()
    {
        GameObject go = Aircraft("Bomber", "BomberPlane", 12);
        go.AddComponent<BomberController>();
        return go;
    }

    // The paratrooper: once jumped (scale 0.4) the narrow box covers the man (y -1..4) and the
    // parachute above him (up to 16); a missile more than 10 above his position takes the parachute.
    static GameObject Paratrooper()
    {
        GameObject go = Body("Russian", new Vector3(2.5f, 42.5f, 2.5f), false);
        go.GetComponent<BoxCollider>().center = new Vector3(0, 18.75f, 0);
        go.AddComponent<Animation>();
        go.AddComponent<SoldierController>();
        Make.Part(go, "Parachute", 0, 28, 0, "Parachute");
        Make.Part(go, "Soldier", 0, 2, 0, "Blowable");
        return go;
    }

    static GameObject Bomb()
    {
        GameObject go = Body("Bomba", new Vector3(3, 6, 3), true);
        go.AddComponent<BombController>();
        return go;
    }

    // Mass 100: FireTouch's push of 400000 gives 80 units/s.
    static GameObject Missile()
    {
        GameObject go = new GameObject("Missile");
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.mass = 100;
        rb.useGravity = false;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(1, 2, 1);
        box.isTrigger = true;
        go.AddComponent<MissileController>();
        return go;
    }
}
