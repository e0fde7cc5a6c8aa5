using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// One class, so the tests run one at a time over the scripts' shared statics.
public class JobTests {
    static readonly string[] WholeTutorial = {
        "click BtnTutorial", "tap powderBtn", "tap powderBtn", "tap NobBtn", "tap NobBtn", "tap gateBtn", "tap gateBtn", "wait 1.1"
    };

    // A fresh load of the scene, with Constant's flags as at launch, then the typed lines.
    static void Load(int scene, params string[] lines) {
        Constant.APP_MODE = Constant.MODE_MODEL;
        Constant.FLAG_MACHINE = Constant.FLAG_TUTORIAL = false;
        Program.Load(scene);
        Do(lines);
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Program.Do);

    static GameObject Find(string name) => Engine.objects.Find(go => go.name == name);

    static bool Active(string name) => Find(name).activeInHierarchy;

    static bool Clickable(string name) => Find(name).GetComponent<Button>().enabled;

    static string Label => Find("BtnText").GetComponent<Text>().text;

    static string LastTrigger => Find("Machine").GetComponent<Animator>().triggers.FindLast(_ => true);

    // Whether any renderer or collider of the object or below it, inactive ones too, is on.
    static bool Shown(string name) {
        GameObject go = Find(name);
        return go.GetComponentsInChildren<Renderer>(true).Any(r => r.enabled) || go.GetComponentsInChildren<Collider>(true).Any(c => c.enabled);
    }

    static string Log(Action act) {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        act();
        Console.SetOut(console);
        return log.ToString();
    }

    [Fact]
    public void AboutStartsTheLoadingScreenOrQuits() {
        foreach (string start in new[] { "key Return", "key KeypadEnter", "click BtnStart" }) {
            Assert.Contains("Starttt", Log(() => Load(0, start)));
            Assert.Equal("Vuforia-2-Loading", SceneManager.GetActiveScene().name);
        }
        Load(0, "key Escape");
        Assert.True(Application.isQuitting);
        Application.isQuitting = false;
    }

    [Fact]
    public void LoadingGoesOnToTheARSceneAfterFiveSeconds() {
        Load(1, "wait 4.9");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Do("wait 0.2");
        Assert.Equal("Vuforia-3-AR", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ARSceneStartLogsTheModelsChild() {
        Assert.Contains("ADD_xUntagged", Log(() => Load(2, "wait 0.02")));
    }

    [Fact]
    public void OpenModelToggles() {
        Load(2, "click BtnOpen");
        Assert.Equal(("MachineOpen", "Close Model", false), (LastTrigger, Label, Clickable("BtnTutorial")));
        Do("click BtnOpen");
        Assert.Equal(("MachineClose", "Open Model", true), (LastTrigger, Label, Clickable("BtnTutorial")));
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
        Load(2, "click BtnTutorial", "tap NobBtn", "tap gateBtn");
        Assert.Null(LastTrigger);
        string[][] steps = {
            new[] { "powderBtn", "arrow1", "MachineDPOpen", "MachineDPClose", "arrow2" },
            new[] { "NobBtn", "arrow2", "MachineNobOpen", "MachineNobClose", "arrow3" },
            new[] { "gateBtn", "arrow3", "MachineGateOpen", "MachineGateClose", "BtnTutorial" },
        };
        foreach (string[] step in steps) {
            Do("tap " + step[0]);
            Assert.Equal(step[2], LastTrigger);
            Do("tap " + step[1]);
            Assert.Equal(step[3], LastTrigger);
            Assert.True(!Active(step[1]) && Active(step[4]) != (step[4] == "BtnTutorial"));
        }
        Assert.False(Active("BtnOpen"));
        Do("wait 0.9");
        Assert.False(Active("Popup"));
        Do("wait 0.2");
        Assert.True(Active("Popup"));
    }

    [Fact]
    public void PopupYesRestartsTheTutorial() {
        Load(2, WholeTutorial);
        Do("click BtnYes", "tap powderBtn");
        Assert.True(!Active("Popup") && Active("arrow1") && Active("BtnOpen") && Clickable("BtnTutorial"));
        Assert.Equal("MachineDPOpen", LastTrigger);
    }

    [Fact]
    public void PopupNoEndsTheTutorial() {
        Load(2, WholeTutorial);
        Do("click BtnNo", "tap powderBtn");
        Assert.True(!Active("Popup") && !Active("arrow1") && Clickable("BtnTutorial") && Clickable("BtnOpen"));
        Assert.Equal("MachineGateClose", LastTrigger);
    }

    [Fact]
    public void VideoTabResetsAndHidesTheModel() {
        Load(2, "click BtnOpen", "click BtnTutorial", "click TabVideo");
        Assert.Equal(("ResetModel", "Open Model", false, true), (LastTrigger, Label, Clickable("TabVideo"), Clickable("TabModel")));
        Assert.False(Constant.FLAG_MACHINE || Constant.FLAG_TUTORIAL || Active("arrow1") || Active("BtnTutorial") || Active("BtnOpen"));
        Assert.False(Shown("Machine"));
        Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(Find("powderBtn").transform.position), out _));
    }

    [Fact]
    public void ModelTabRewindsAndHidesTheVideos() {
        Load(2);
        VideoPlayer player = Find("Video1").GetComponent<VideoPlaybackBehaviour>().VideoPlayer;
        player.Play(false, 3);
        Do("click TabVideo", "click TabModel");
        Assert.True(!Clickable("TabModel") && Clickable("TabVideo"));
        Assert.Equal((false, 0f), (player.isPlaying, player.position));
        Assert.False(Shown("Video1") || Shown("Video2"));
    }

    [Fact]
    public void ArrowsMoveThereAndBackAgainAndAgain() {
        Load(2, "click BtnTutorial");
        MovesThereAndBack("arrow1", position => position.y, position => position.x, 3);
        Do("tap powderBtn", "tap powderBtn", "tap NobBtn", "tap NobBtn");
        MovesThereAndBack("arrow3", position => position.x, position => position.y, 13);
    }

    // Over 3 s: 7 along the axis and back every 1.4 s, still across it.
    static void MovesThereAndBack(string arrow, Func<Vector3, float> along, Func<Vector3, float> across, float start) {
        int tops = 0;
        float lowest = float.MaxValue, still = across(Find(arrow).transform.position);
        for (int frame = 0; frame < 150; frame++) {
            Do("wait 0.02");
            Vector3 position = Find(arrow).transform.position;
            Assert.Equal(still, across(position));
            tops += along(position) == start + 7 ? 1 : 0;
            lowest = Math.Min(lowest, along(position));
        }
        Assert.Equal((2, start), (tops, lowest));
    }
}
