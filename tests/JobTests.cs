/*
 * Drives the app through Program's command lines as a user would, then checks object states,
 * button labels, animator triggers, Constant's flags and console output. Each test first calls
 * Load, which resets Constant's flags and the captured console before loading the scene; the
 * helpers then look objects up by name in whichever scene is current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// One class, so the tests run one at a time over the scripts' shared statics.
public class JobTests {
    /// <summary>
    /// Taps each part twice in the accepted order; the final 1.1 s covers the 0.9 s plus 0.2 s
    /// after which the step test expects the popup.
    /// </summary>
    static readonly string[] WholeTutorial = {
        "click BtnTutorial", "tap powderBtn", "tap powderBtn", "tap NobBtn", "tap NobBtn", "tap gateBtn", "tap gateBtn", "wait 1.1"
    };
    static readonly StringWriter Log = new StringWriter();

    /// <summary>
    /// Set once for the class, so Debug.Log and Program's messages all go to Log, which Load
    /// empties for each test.
    /// </summary>
    static JobTests() => Console.SetOut(Log);

    // A fresh load of the scene, with Constant's flags as at launch, then the typed lines.
    static void Load(int scene, params string[] lines) {
        // Constant's fields are static and outlive a scene load, so each test resets them itself.
        Constant.APP_MODE = Constant.MODE_MODEL;
        Constant.FLAG_MACHINE = Constant.FLAG_TUTORIAL = false;
        Log.GetStringBuilder().Clear();
        Program.Load(scene);
        Do(lines);
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Program.Do);

    /// <summary>
    /// First object of the current scene with that name, or null; Active and Clickable then throw
    /// rather than report false.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(go => go.name == name);

    static bool Active(string name) => Find(name).activeInHierarchy;

    static bool Clickable(string name) => Find(name).GetComponent<Button>().enabled;

    static string Label => Find("BtnText").GetComponent<Text>().text;

    static List<string> Triggers => Find("Machine").GetComponent<Animator>().triggers;

    // Whether any renderer or collider of the object or below it, inactive ones too, is on.
    static bool Shown(string name) {
        GameObject go = Find(name);
        return go.GetComponentsInChildren<Renderer>(true).Any(r => r.enabled) || go.GetComponentsInChildren<Collider>(true).Any(c => c.enabled);
    }

    [Fact]
    public void AboutStartsTheLoadingScreenOrQuits() {
        // Each start must write Starttt and leave scene 1 active; the pending load has already
        // happened inside the command's own frame.
        foreach (string start in new[] { "key Return", "key KeypadEnter", "click BtnStart" }) {
            Load(0, start);
            Assert.Contains("Starttt", Log.ToString());
            Assert.Equal("Vuforia-2-Loading", SceneManager.GetActiveScene().name);
        }
        Load(0, "key Escape");
        Assert.True(Application.isQuitting);
        Application.isQuitting = false;
    }

    [Fact]
    public void LoadingGoesOnToTheARSceneAfterFiveSeconds() {
        // 245 frames after the load cover 4.9 s, so scene 1 must remain; 10 more frames, 5.1 s in
        // all, must reach the AR scene.
        Load(1, "wait 4.9");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Do("wait 0.2");
        Assert.Equal("Vuforia-3-AR", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ARSceneStartLogsTheModelsChild() {
        // One frame is needed, since Start runs in the first frame after the load rather than in
        // the load itself.
        Load(2, "wait 0.02");
        Assert.Contains("ADD_xUntagged", Log.ToString());
    }

    [Fact]
    public void OpenModelToggles() {
        Load(2, "click BtnOpen");
        Assert.Equal(("MachineOpen", "Close Model", false), (Triggers[^1], Label, Clickable("BtnTutorial")));
        Do("click BtnOpen");
        Assert.Equal(("MachineClose", "Open Model", true), (Triggers[^1], Label, Clickable("BtnTutorial")));
    }

    [Fact]
    public void TutorialToggles() {
        Load(2, "click BtnTutorial");
        Assert.True(Active("arrow1") && !Clickable("BtnOpen"));
        Do("click BtnTutorial");
        Assert.True(!Active("arrow1") && Clickable("BtnOpen"));
    }

    [Fact]
    public void TutorialStepsThroughThePartsInTurnThenShowsThePopup() {
        // The knob and gate taps made before powder must set no trigger; after that, each part is
        // closed by tapping the arrow shown for it.
        Load(2, "click BtnTutorial", "tap NobBtn", "tap gateBtn", "tap powderBtn", "tap arrow1", "tap NobBtn", "tap arrow2", "tap gateBtn");
        Assert.Equal(new[] { "MachineDPOpen", "MachineDPClose", "MachineNobOpen", "MachineNobClose", "MachineGateOpen" }, Triggers);
        Assert.True(!Active("arrow1") && !Active("arrow2") && Active("arrow3") && Active("BtnOpen"));
        // Counting the tap's own frame, the popup must still be hidden 0.92 s after arrow3 is
        // tapped and shown by 1.12 s.
        Do("tap arrow3", "wait 0.9");
        Assert.Equal("MachineGateClose", Triggers[^1]);
        Assert.False(Active("arrow3") || Active("BtnTutorial") || Active("BtnOpen") || Active("Popup"));
        Do("wait 0.2");
        Assert.True(Active("Popup"));
    }

    [Fact]
    public void PopupYesRestartsTheTutorial() {
        Load(2, WholeTutorial);
        Do("click BtnYes", "tap powderBtn");
        Assert.True(!Active("Popup") && Active("arrow1") && Active("BtnOpen") && Clickable("BtnTutorial"));
        Assert.Equal("MachineDPOpen", Triggers[^1]);
    }

    [Fact]
    public void PopupNoEndsTheTutorial() {
        Load(2, WholeTutorial);
        Do("click BtnNo", "tap powderBtn");
        Assert.True(!Active("Popup") && !Active("arrow1") && Clickable("BtnTutorial") && Clickable("BtnOpen"));
        Assert.Equal("MachineGateClose", Triggers[^1]);
    }

    [Fact]
    public void ARSceneStartsWithOnlyTheVideoTabClickable() {
        Load(2, "click TabModel");
        Assert.True(Clickable("TabVideo") && !Clickable("TabModel") && Shown("Video1"));
        Do("click TabVideo");
        Assert.Equal(Constant.MODE_VIDEO, Constant.APP_MODE);
    }

    [Fact]
    public void VideoTabResetsAndHidesTheModel() {
        // Whatever the first two clicks turned on, the video tab must undo: flags, arrows, main
        // buttons and label.
        Load(2, "click BtnOpen", "click BtnTutorial", "click TabVideo");
        Assert.Equal(("ResetModel", "Open Model", false, true), (Triggers[^1], Label, Clickable("TabVideo"), Clickable("TabModel")));
        Assert.False(Constant.FLAG_MACHINE || Constant.FLAG_TUTORIAL || Active("arrow1") || Active("BtnTutorial") || Active("BtnOpen"));
        Assert.False(Shown("Machine"));
        // A ray straight at powderBtn must hit nothing, which needs the model's colliders off, not
        // only its renderers.
        Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(Find("powderBtn").transform.position), out _));
    }

    [Fact]
    public void ModelTabRewindsAndHidesTheVideos() {
        Load(2);
        VideoPlayer player = Find("Video1").GetComponent<VideoPlaybackBehaviour>().VideoPlayer;
        // Started directly so that switching to the model has something to pause and rewind to 0.
        player.Play(false, 3);
        Do("click TabVideo", "click TabModel");
        Assert.True(!Clickable("TabModel") && Clickable("TabVideo"));
        Assert.Equal((false, 0f), (player.isPlaying, player.position));
        Assert.False(Shown("Video1") || Shown("Video2"));
    }

    [Fact]
    public void ArrowsMoveThereAndBackAgainAndAgain() {
        Load(2, "click BtnTutorial");
        MovesThereAndBack("arrow1", new Vector3(-10, 10, -1));
        Do("tap powderBtn", "tap powderBtn", "tap NobBtn", "tap NobBtn");
        MovesThereAndBack("arrow3", new Vector3(20, 0, -1));
    }

    // Over 3 s from its start: exactly at the far end after 0.7 s, back after 1.4 s, and again.
    static void MovesThereAndBack(string arrow, Vector3 far) {
        Vector3 start = Find(arrow).transform.position;
        string ends = "";
        // 150 frames of 0.02 s span 3 s; Equals compares the floats exactly, so a letter is added
        // only for frames that land on an end, and a repeated letter would mean the arrow lingered
        // there.
        for (int frame = 0; frame < 150; frame++) {
            Do("wait 0.02");
            Vector3 position = Find(arrow).transform.position;
            ends += position.Equals(start) ? "S" : position.Equals(far) ? "F" : "";
        }
        Assert.Equal("SFSFS", ends);
    }
}
