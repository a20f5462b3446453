using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for a test, with its own player file, in the example's scenes.
/// </summary>
static class Play
{
    static readonly HighscoreServer server = new HighscoreServer(new HighscoreService().key);

    /// <summary>
    /// The game at its splash screen. stored, when given, changes the player's file first.
    /// </summary>
    public static GameController Start(Action<UserDataManager> stored = null)
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        if (stored != null)
        {
            UserDataManager data = new UserDataManager();
            data.Read();
            stored(data);
            data.Save();
        }
        Scenes.Start();
        GameController.Instance.HighscoreService.url = server.Url;
        return GameController.Instance;
    }

    /// <summary>
    /// The game at its main menu.
    /// </summary>
    public static GameController Boot()
    {
        Start();
        Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu", 5);
        Engine.Frame(Scenes.FrameTime);
        return GameController.Instance;
    }

    /// <summary>
    /// The level started, with its tutorial showing.
    /// </summary>
    public static LevelController Level(int id, Action<UserDataManager> stored = null)
    {
        Start(stored).SwitchScene("Level" + id, false);
        Engine.Frame(Scenes.FrameTime);
        Engine.Frame(Scenes.FrameTime);
        return GameController.Instance.LevelController;
    }

    /// <summary>
    /// Plays the current level to its end and waits until the summary shows its result.
    /// </summary>
    public static SummaryLayer Finish(int points, bool missionComplete = true, bool alive = true)
    {
        LevelController level = GameController.Instance.LevelController;
        Scenes.Click(level.tutorialWindow.playButton);
        level.totalPointsEarned = points;
        level.MissionComplete = missionComplete;
        level.freddy.alive = alive;
        Scenes.RunUntil(() => level.summaryLayer.summaryText.text != "", 10);
        return level.summaryLayer;
    }
}
