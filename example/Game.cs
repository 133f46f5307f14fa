using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: lays the pitch out as the Unity scene holds it (goal lines at x = -20 and +20, touchlines
/// at z = -10 and +10, bench side at negative z) and turns commands into the player's taps and joystick.
/// </summary>
public static class Game {
    public const string Help = "commands: play | stop | bench | exit | green | blue | joy X Y | wait S | click NAME"
        + " | ads | ads admob | ads adcolony | ads unity";

    static UltimateJoystick joystick;
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    static GameObject Make(string name, Vector3 position, Transform parent = null) {
        var gameObject = new GameObject(name);
        gameObject.transform.position = position;
        // The position is already set when the parent is attached, so it is a world position;
        // attaching the parent afterwards does not move the object.
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// A box 10 high centred at y = 0; width runs along x, depth along z.
    /// </summary>
    static void TriggerBox(int layer, float x, float z, float width, float depth) {
        GameObject box = Make("Line " + layer, new Vector3(x, 0f, z));
        box.layer = layer;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(width, 10f, depth);
        collider.isTrigger = true;
    }

    /// <summary>
    /// One player; the away side is the home side turned about the centre spot. Points are (x, z) for the home side:
    /// initial, attack, defence.
    /// </summary>
    static PlayerController Player(bool home, int index, float[] points) {
        // Multiplying both coordinates by -1 turns a point half a turn about the centre spot: home
        // (-12, -5) becomes away (12, 5).
        float side = home ? 1f : -1f;
        string team = home ? "Home" : "Away";
        Vector3 At(int i) => new Vector3(points[2 * i] * side, .84f, points[2 * i + 1] * side);

        GameObject body = Make(team + " " + index, At(0));
        body.layer = home ? 8 : 9;
        SphereCollider collider = body.AddComponent<SphereCollider>();
        collider.radius = 0.5f;
        collider.isTrigger = true;
        PlayerController player = body.AddComponent<PlayerController>();
        Make("Model", body.transform.position, body.transform).AddComponent<Animator>();
        player.ParticleHighlightObjects = new[] {
            Make("Highlight", body.transform.position, body.transform),
            Make("Selected", body.transform.position, body.transform)
        };
        // Only the first highlight starts shown; the second, named Selected, starts hidden.
        player.ParticleHighlightObjects[1].SetActive(false);
        // The three positions are objects of their own, not children of the body, so they stay
        // where they are when the player moves.
        player.InitialPosition = Make(team + " " + index + " initial", At(0)).transform;
        player.AttackPosition = Make(team + " " + index + " attack", At(1)).transform;
        player.DefensePosition = Make(team + " " + index + " defence", At(2)).transform;
        if (index == 0) {
            player.IsGoalkeeper = true;
            // The holder sits 1.2 from the keeper towards the pitch, at y = .5, the ball's height.
            // The home keeper at x = -18.5 holds it at x = -17.3, and as a child of the body it
            // moves with the keeper.
            player.GoalkeeperBallParent = Make("Ball holder", At(0) + new Vector3(1.2f * side, -.34f, 0f), body.transform).transform;
        }
        return player;
    }

    /// <summary>
    /// One target is on the goal's centre and two lie on either side, 1.2 and 2.2 off it along z.
    /// </summary>
    static Transform[] GoalTargets(float x) => new[] { 0f, 1.2f, -1.2f, 2.2f, -2.2f }
        .Select(z => Make("Goal target", new Vector3(x, .5f, z)).transform).ToArray();

    /// <summary>Empties the engine, lays the scene out and runs its first frame.</summary>
    public static void Build(int seed = 7) {
        // The engine's lists are static, so a second Build starts from an empty scene. The seed
        // makes the random numbers repeat from run to run, and clearing the buttons drops the
        // click names of the previous scene.
        EngineLoop.Reset();
        UnityEngine.Random.InitState(seed);
        buttons.Clear();

        GameObject ball = Make("Ball", new Vector3(0f, .5f, 0f));
        // With 0.02 s frames, drag 1.5 keeps 97% of the ball's speed each frame.
        ball.AddComponent<Rigidbody>().drag = 1.5f;
        ball.AddComponent<SphereCollider>().radius = 0.3f;
        ball.AddComponent<BallObject>();

        // Layer 10 boxes run the pitch's length plus 0.5 at each end, and reach from 0.5 past a
        // touchline to 10.5 past it: here z goes from 10.5 to 20.5.
        TriggerBox(10, 0f, 15.5f, 41f, 10f);
        TriggerBox(10, 0f, -15.5f, 41f, 10f);
        // Behind each goal line, layers 11 and 12 cover |z| < 2.5, which holds the goal targets.
        // Layers 13 and 14 cover from 2.5 to 20.5 on either side.
        TriggerBox(11, -25.5f, 0f, 10f, 5f);
        TriggerBox(12, 25.5f, 0f, 10f, 5f);
        foreach (float z in new[] { 11.5f, -11.5f }) {
            TriggerBox(13, -25.5f, z, 10f, 18f);
            TriggerBox(14, 25.5f, z, 10f, 18f);
        }

        // Row i is player i of each side, and row 0 is the goalkeeper. Each row holds the initial,
        // attack and defence (x, z) for the home side.
        float[][] formation = {
            new[] { -18.5f, 0f, -17f, 0f, -18.5f, 0f },
            new[] { -12f, -5f, -4f, -6f, -14f, -4f },
            new[] { -12f, 5f, -4f, 6f, -14f, 4f },
            new[] { -6f, -2f, 6f, -3f, -10f, -1f },
            new[] { -3f, 2f, 10f, 2f, -8f, 2f }
        };
        MatchController match = Make("MatchController", Vector3.zero).AddComponent<MatchController>();
        match.IsPlayerHome = true;
        match.HomeTeamPlayers = formation.Select((points, i) => Player(true, i, points)).ToArray();
        match.AwayTeamPlayers = formation.Select((points, i) => Player(false, i, points)).ToArray();
        match.BallTransform = ball.transform;
        match.BallTransformLag = ball.transform;
        // The home goal lies at the home side's own end, where its keeper starts at x = -18.5.
        match.HomeGoalTransform = GoalTargets(-20f);
        match.AwayGoalTransform = GoalTargets(20f);
        // The benches and the exit lie beyond the touchline at z = -10.
        match.HomeBanchTransform = Make("Home bench", new Vector3(-4f, .84f, -13f)).transform;
        match.AwayBanchTransform = Make("Away bench", new Vector3(4f, .84f, -13f)).transform;
        match.ExitTransform = Make("Exit", new Vector3(0f, .84f, -16f)).transform;

        SmoothFollow camera = Make("Camera", new Vector3(0f, 12f, -16f)).AddComponent<SmoothFollow>();
        camera.objectToFollow = ball;
        camera.isActive = true;

        GameObject controllerObject = Make("GameController", Vector3.zero);
        GameController controller = controllerObject.AddComponent<GameController>();
        controller.AudioSources = Enumerable.Range(0, 6).Select(i => controllerObject.AddComponent<AudioSource>()).ToArray();
        controller.GoalParticles = Make("Goal particles", Vector3.zero, controllerObject.transform).AddComponent<ParticleSystem>();
        controller.ScoreBoard = Make("Scoreboard", Vector3.zero, controllerObject.transform).AddComponent<Text>();
        // This uses the same format as GameController.UpdateScoreBoard.
        controller.ScoreBoard.text = "0 - 0";

        GameObject guiObject = Make("GUIManager", Vector3.zero);
        GUIManager gui = guiObject.AddComponent<GUIManager>();
        gui.Panels = Enumerable.Range(0, 19).Select(i => Make("Panel " + i, Vector3.zero, guiObject.transform)).ToArray();
        // New objects start active, so the panels are hidden to agree with GUIManager's empty list
        // of active panels.
        foreach (GameObject panel in gui.Panels) {
            panel.SetActive(false);
        }

        ButtonPanelController options = Make("Options", Vector3.zero).AddComponent<ButtonPanelController>();
        options.EnablePanels = new[] { 1, 2 };
        options.DisablePanels = new[] { 0 };
        buttons["Options"] = options.ButtonClick;
        ButtonPanelController menu = Make("Menu", Vector3.zero).AddComponent<ButtonPanelController>();
        menu.EnablePanels = new[] { 0 };
        menu.DisabelAllPanels = true;
        buttons["Menu"] = menu.ButtonClick;
        ButtonPanelDisableCondition closeOptions = Make("CloseOptions", Vector3.zero).AddComponent<ButtonPanelDisableCondition>();
        closeOptions.DisablePanels = new[] { 1, 2 };
        closeOptions.ActivePanelCondition = 1;
        buttons["CloseOptions"] = closeOptions.ButtonClick;
        OpenLink moreGames = Make("MoreGames", Vector3.zero).AddComponent<OpenLink>();
        moreGames.Link = "https://example.com/more-games";
        buttons["MoreGames"] = moreGames.ButtonClick;

        AdManager ads = Make("AdManager", Vector3.zero).AddComponent<AdManager>();
        ads.adColony_AppID = "adcolony-test-app";
        ads.adColony_ZoneID = "adcolony-test-zone";
        ads.adMobAdUnitID = "admob-test-unit";

        joystick = Make("Joystick", Vector3.zero).AddComponent<UltimateJoystick>();
        // The axes are looked up by this name.
        joystick.joystickName = "Joystick";

        // This runs every script's Start with all the fields above in place. Each Awake already
        // ran inside AddComponent, before its fields were set.
        EngineLoop.Frame();
    }

    /// <summary>Runs one command and answers with the status line, or with the list of commands.</summary>
    public static string Execute(string line) {
        // An empty or all-space line gives no words and falls through to the list of commands.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        MatchController match = MatchController.instance;
        Action action;
        switch (words.Length == 0 ? "" : words[0]) {
            case "play":
                action = () => {
                    match.ResetPlayers(true);
                    match.RunMatch();
                };
                break;
            case "stop": action = match.StopMatch; break;
            case "bench": action = () => match.GoToBanch = true; break;
            case "exit": action = () => match.GoToExit = true; break;
            case "green": action = match.GreenButtonClick; break;
            case "blue": action = match.BlueButtonClick; break;
            // Invariant culture reads a dot as the decimal sign whatever the machine's locale. A
            // missing or unreadable number answers with the list of commands.
            case "joy" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                action = () => {
                    joystick.horizontalAxis = x;
                    joystick.verticalAxis = y;
                };
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // This rounds to whole frames of 0.02 s: wait 1 runs 50 frames, and wait 0.01
                // rounds half to even and runs none.
                action = () => EngineLoop.Run(seconds);
                break;
            case "click" when words.Length == 2 && buttons.ContainsKey(words[1]): action = buttons[words[1]]; break;
            case "ads" when words.Length == 1: action = () => AdManager.instance.ShowAds(false); break;
            // This is reached only when the plain ads case did not match, so there are at least
            // two words. Any other word after ads answers with the list of commands.
            case "ads" when words[1] == "admob": action = AdManager.instance.ForceAdmob; break;
            case "ads" when words[1] == "adcolony": action = AdManager.instance.ForceAdColony; break;
            case "ads" when words[1] == "unity": action = AdManager.instance.ForceUnityAds; break;
            default: return Help;
        }
        // A failing command is printed, and the status line is still returned.
        try {
            action();
        }
        catch (Exception e) {
            EngineLoop.Print(e);
        }
        return Status();
    }

    /// <summary>Game time, score, the side on the ball, the selected player, the ball's position and the active panels.</summary>
    public static string Status() {
        MatchController match = MatchController.instance;
        GameController controller = GameController.instance;
        // Time counts frames of 0.02 s, so it reads 0.02s right after Build. Panels are listed in
        // the order they were shown.
        return string.Format(CultureInfo.InvariantCulture, "[{0:F2}s] score {1}-{2} | {3} ball | selected {4} | ball {5} | panels {6}",
            Time.time, controller.HomeScore, controller.AwayScore, match.IsHomeBall ? "home" : "away",
            match.SelectedPlayer == null ? "none" : match.SelectedPlayer.name, match.BallTransform.position,
            GUIManager.instance.activePanels.Count == 0 ? "none" : string.Join(",", GUIManager.instance.activePanels));
    }
}
