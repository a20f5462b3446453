using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part: builds the objects and fields that each scene file holds, runs the engine's
/// loop and gives the user's clicks.
/// </summary>
public static class Scenes
{
    public const float FrameTime = 1 / 30f;

    /// <summary>
    /// Starts the game at its first scene.
    /// </summary>
    public static void Start()
    {
        Engine.BuildScene = Build;
        Engine.Load("SplashScreen");
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs frames until the condition holds or the time is up; tells whether it holds. Frames
    /// run at once, or at the pace of the clock where the condition waits on the outside world.
    /// </summary>
    public static bool RunUntil(Func<bool> condition, float seconds, bool clockPace = false)
    {
        for (float time = 0; time < seconds && !condition(); time += FrameTime)
        {
            if (clockPace)
                Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
            Engine.Frame(FrameTime);
        }
        return condition();
    }

    public static void Run(float seconds)
    {
        RunUntil(() => false, seconds);
    }

    public static void Click(UIButton button)
    {
        button.gameObject.SendMessage("OnMouseUpAsButton");
    }

    static void Build(string scene)
    {
        if (scene == "SplashScreen")
        {
            BuildPersistentRoot();
            new GameObject(scene).AddComponent<SplashScreenController>();
        }
        else if (scene == "MainMenu")
            new GameObject(scene).AddComponent<MainMenuController>();
        else if (scene == "LevelSelect")
            new GameObject(scene).AddComponent<LevelSelectController>();
        else if (scene.StartsWith("Level"))
            BuildLevel();
    }

    /// <summary>
    /// GameController and MusicPlayer are siblings, so that keeping their parent keeps both.
    /// </summary>
    static void BuildPersistentRoot()
    {
        GameObject root = new GameObject("Persistent");
        GameController gameController = Child(root, "GameController").AddComponent<GameController>();
        gameController.LoadingLayer = Child(gameController.gameObject, "LoadingLayer", 0);
        GameObject blackScreen = Child(gameController.gameObject, "BlackScreen");
        blackScreen.AddComponent<OTSprite>();
        gameController.BlackScreenObject = blackScreen.AddComponent<BlackScreen>();

        GameObject music = Child(root, "MusicPlayer");
        MusicPlayer musicPlayer = music.AddComponent<MusicPlayer>();
        musicPlayer.fadeTime = 1f;
        musicPlayer.audioSource = music.AddComponent<AudioSource>();
        musicPlayer.audioSource.mute = true;
    }

    static void BuildLevel()
    {
        LevelController level = new GameObject("LevelController").AddComponent<LevelController>();
        level.totalPointsMax = 250;
        level.freddy = new GameObject("Freddy").AddComponent<Freddy>();

        GameObject tutorial = new GameObject("TutorialWindow");
        tutorial.transform.position = new Vector3(0, 1160, 0);
        level.tutorialWindow = tutorial.AddComponent<TutorialWindowScript>();
        level.tutorialWindow.playButton = Child(tutorial, "PlayButton").AddComponent<UIButton>();

        GameObject panel = new GameObject("SummaryLayer");
        panel.transform.position = new Vector3(0, 1300, 0);
        SummaryLayer summary = level.summaryLayer = panel.AddComponent<SummaryLayer>();
        summary.scoreBall1 = Child(panel, "ScoreBall1", 0).AddComponent<ScoreBall>();
        summary.scoreBall2 = Child(panel, "ScoreBall2", 0).AddComponent<ScoreBall>();
        summary.scoreBall3 = Child(panel, "ScoreBall3", 0).AddComponent<ScoreBall>();
        summary.summaryText = Child(panel, "SummaryText", 0).AddComponent<OTTextSprite>();
        summary.finalScoreText = Child(panel, "FinalScoreText").AddComponent<OTTextSprite>();
        summary.highscoreGO = Child(panel, "Highscore", 0);
        summary.replayButton = Child(panel, "ReplayButton").AddComponent<UIButton>();
        summary.levelSelectButton = Child(panel, "LevelSelectButton").AddComponent<UIButton>();
        summary.nextButton = Child(panel, "NextButton").AddComponent<UIButton>();
    }

    static GameObject Child(GameObject parent, string name, float scale = 1)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localScale = new Vector3(scale, scale, 1);
        return child;
    }
}
