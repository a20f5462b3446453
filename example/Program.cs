/*
 * Plays the game without a screen through the splash, the main menu and level 101, and prints what
 * each step leaves behind. Scenes.Start builds the first scene. Scenes.RunUntil and Scenes.Run
 * then advance frames until the wanted scene or value appears, and Scenes.Click stands in for the
 * user's presses. The highscore service's handlers store their results in locals, and clock-paced
 * waits poll those locals because the HTTP replies take real time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game and plays through the first level as a user would, printing each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // This is set before Scenes.Start, so the player's files are read from and written to a
        // new empty folder.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
        Scenes.Start();
        GameController game = GameController.Instance;
        Console.WriteLine("Started: " + Application.loadedLevelName);

        // The server refuses any request whose key differs, so it is given the service's own key.
        HighscoreServer server = new HighscoreServer(game.HighscoreService.key);
        game.HighscoreService.url = server.Url;
        // Null means the server has not answered yet.
        bool? scoreTaken = null;
        List<HighscoreService.ScoreItem> table = null;
        game.HighscoreService.UpdateScoreComplete += taken => scoreTaken = taken;
        game.HighscoreService.DownloadScoresComplete += scores => table = scores;

        Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu", 5);
        Console.WriteLine("Scene loaded: " + Application.loadedLevelName);

        // The user picks level 101 in the menus.
        game.SwitchScene("Level101", true);
        Scenes.RunUntil(() => Application.loadedLevelName == "Level101", 5);
        // This runs a few more frames so the new scene's Start methods have run.
        Scenes.Run(0.1f);
        LevelController level = game.LevelController;
        Console.WriteLine("Scene loaded: " + Application.loadedLevelName + ", music: " + game.MusicPlayer.audioSource.clip.name);
        Console.WriteLine("Tutorial shown, time scale " + Time.timeScale);

        Scenes.Click(level.tutorialWindow.playButton);
        Scenes.Run(1);
        Console.WriteLine("Play clicked, time scale " + Time.timeScale);

        level.totalPointsEarned = 230;
        // On its next GameUpdate in Normal state, the level switches to Summary.
        level.MissionComplete = true;
        Console.WriteLine("Points earned: " + level.totalPointsEarned + " of " + level.totalPointsMax + ", mission complete");

        SummaryLayer summary = level.summaryLayer;
        Scenes.RunUntil(() => summary.summaryText.text != "", 10);
        Console.WriteLine("Summary: " + summary.summaryText.text + " " + summary.finalScoreText.text + " points");
        Console.WriteLine("Medals shown: " + summary.scoreBall1.isVisible + ", " + summary.scoreBall2.isVisible + ", " + summary.scoreBall3.isVisible);
        Console.WriteLine("Stored best of level 101: " + game.UserDataManager.GetUserData(101).Points);

        // The wait is clock-paced because the answer arrives over HTTP.
        Scenes.RunUntil(() => scoreTaken != null, 10, true);
        Console.WriteLine("Highscore sent, taken: " + scoreTaken);
        game.HighscoreService.DownloadScoresAsync();
        Scenes.RunUntil(() => table != null, 10, true);
        Console.WriteLine("Highscore table:");
        foreach (HighscoreService.ScoreItem item in table)
            Console.WriteLine("  " + item.id + ". " + (item.nick ?? "(no nick)") + " " + item.score + " points");

        Scenes.Click(summary.nextButton);
        Scenes.RunUntil(() => Application.loadedLevelName == "Level102", 5);
        Scenes.Run(0.1f);
        Console.WriteLine("Next clicked. Scene loaded: " + Application.loadedLevelName + ", music: " + game.MusicPlayer.audioSource.clip.name + " at volume " + game.MusicPlayer.audioSource.volume);
        Console.WriteLine("Chapter reached: " + game.UserDataManager.ChapterReached);
        server.Dispose();
    }
}
