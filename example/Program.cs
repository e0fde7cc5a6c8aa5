// The host's part, as the engine would do it: builds the scenes of the build list in code (plain
// objects, no art), runs the frames and feeds typed input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public static class Program {
    // 50 frames a second.
    const float FrameTime = 0.02f;

    /// <summary>
    /// Runs before Program is first used, so the list is filled before any Load indexes it; the
    /// order of the Adds gives the build indexes 0 to 2.
    /// </summary>
    static Program() {
        // Build order: AsyncSceneLoader loads the scene after its own.
        SceneManager.scenes.Add(("Vuforia-1-About", About));
        SceneManager.scenes.Add(("Vuforia-2-Loading", () => Obj("Loader").AddComponent<AsyncSceneLoader>()));
        SceneManager.scenes.Add(("Vuforia-3-AR", AR));
    }

    public static void Main() {
        Load(0);
        string line;
        // Application.isQuitting is checked only between lines, so a line that quits still
        // completes its frame; end of input also ends the loop.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null) {
            Do(line);
        }
    }

    /// <summary>
    /// SceneManager.LoadScene only records the index, and Engine.Frame(0) swaps the objects at the
    /// end of that frame without advancing Time.time; Awake runs on the new active objects then,
    /// while their Start waits for the next frame.
    /// </summary>
    public static void Load(int scene) {
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
    }

    /// <summary>
    /// key KEY, tap NAME and click NAME act in the next frame; wait SECONDS runs frames; show prints
    /// the scene.
    /// </summary>
    public static void Do(string line) {
        // The limit of 2 splits only at the first space, so the argument keeps inner spaces; a
        // blank line gives no words, FirstOrDefault returns null and the line falls to default.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        GameObject target = Engine.objects.Find(go => go.name == arg);
        // The when guards validate the argument: a bad key name, an unknown object, an object
        // without a Button or an unparsable number falls to default, which prints the line and
        // runs no frame.
        switch (words.FirstOrDefault()) {
            case "key" when Enum.TryParse(arg, out KeyCode key):
                Input.keysUp.Add(key);
                break;
            case "tap" when target != null:
                // The screen point over the object.
                Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = target.transform.position });
                break;
            // Engine.Frame calls onClick only if the button is still enabled and active in
            // hierarchy during that frame, so a click on a disabled button is dropped silently.
            case "click" when target?.GetComponent<Button>() != null:
                Input.clicked = target.GetComponent<Button>();
                break;
            // The invariant culture makes a dot the decimal separator on any locale; the frame
            // count is seconds / 0.02 rounded, so wait 4.9 runs 245 frames and wait 1.1 runs 55.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
                    Engine.Frame(FrameTime);
                }
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("not understood: " + line);
                return;
        }
        Engine.Frame(FrameTime);
    }

    static void Show() {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.objects) {
            string line = $"  {go.name}: active={go.activeInHierarchy} position={go.transform.position}";
            foreach (Component component in go.components) {
                line += component switch {
                    Button button => " button=" + button.enabled,
                    Renderer renderer => " renderer=" + renderer.enabled,
                    Collider collider => " collider=" + collider.enabled,
                    Text text => $" text=\"{text.text}\"",
                    Animator animator => " triggers=" + string.Join(",", animator.triggers),
                    VideoPlaybackBehaviour video => $" video={(video.VideoPlayer.isPlaying ? "playing" : "paused")} at {video.VideoPlayer.position}",
                    _ => ""
                };
            }
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The GameObject constructor registers the object with the engine, so it joins the scene being
    /// built; SetParent leaves the given position as it is, so positions are never relative to the
    /// parent.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null) {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    static GameObject Part(string name, float x, float y, float z, GameObject parent = null) {
        GameObject go = Obj(name, x, y, z, parent);
        go.AddComponent<Renderer>();
        go.AddComponent<Collider>();
        return go;
    }

    static GameObject Btn(string name, Action onClick, GameObject parent = null) {
        GameObject go = Obj(name, parent: parent);
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }

    static void About() {
        Btn("BtnStart", Obj("AboutScreen").AddComponent<AboutScreen>().OnStartAR);
    }

    static void AR() {
        // At z -10 every ray starts in front of the objects: an arrow at z -1 gets raycast
        // distance -1 - 0.5 + 10 = 8.5 and a part at z 0 gets 9.5, so an arrow over a part is hit
        // first.
        Obj("Main Camera", 0, 0, -10).AddComponent<Camera>();
        GameObject machine = Obj("Machine");
        machine.AddComponent<Animator>();
        machine.AddComponent<Renderer>();
        machine.AddComponent<Test>();
        Part("ADD_", -20, 0, 0, machine);
        Part("powderBtn", -10, 0, 0, machine);
        Part("NobBtn", 0, 0, 0, machine);
        Part("gateBtn", 10, 0, 0, machine);
        GameObject[] arrows = { Part("arrow1", -10, 3, -1), Part("arrow2", 0, 3, -1), Part("arrow3", 13, 0, -1) };
        foreach (GameObject arrow in arrows) {
            // Only the third arrow gets isRotate true, by reference comparison; all start
            // inactive, so their Awake waits until SetActive(true) wakes them.
            arrow.AddComponent<ArrowMove>().isRotate = arrow == arrows[2];
            arrow.SetActive(false);
        }
        GameObject[] videos = { Part("Video1", -10, -20, 0), Part("Video2", 10, -20, 0) };
        foreach (GameObject video in videos) {
            video.AddComponent<VideoPlaybackBehaviour>();
        }

        GameObject manager = Obj("Manager");
        EventManager events = manager.AddComponent<EventManager>();
        // Each main button, while its mode is on, disables the other.
        GameObject[] buttons = new GameObject[2];
        // The lambdas capture the array, not its elements, so BtnTutorial's handler can name
        // BtnOpen before that object exists; both slots are filled before any click.
        buttons[0] = Btn("BtnTutorial", () => events.BtnTutorial(buttons[1]));
        buttons[1] = Btn("BtnOpen", () => events.BtnOpen(buttons[0]));
        Text btnText = Obj("BtnText").AddComponent<Text>();
        btnText.text = "Open Model";
        GameObject popup = Obj("Popup");
        Btn("BtnYes", events.BtnYes, popup);
        Btn("BtnNo", events.BtnNo, popup);
        popup.SetActive(false);
        GameObject[] tabs = { Btn("TabVideo", events.BtnModeVideo), Btn("TabModel", events.BtnModeModel) };

        // These fields are set inside the build action, which Engine.Load runs before waking the
        // objects, so the managers' Awake and Start already see them.
        AppManager app = manager.AddComponent<AppManager>();
        app.tempModel = machine;
        app.tempVideo = videos;
        app.tempBtn = buttons;
        TouchManager touch = manager.AddComponent<TouchManager>();
        touch.tempModel = machine;
        touch.tempArrow = arrows;
        UIContoller ui = manager.AddComponent<UIContoller>();
        ui.tempBtn = buttons;
        ui.tempPopup = popup;
        ui.btnText = btnText;
        ui.btnTab = tabs;
    }
}
