/*
 * Follows the game between scenes: the splash time, a stored music setting, the loading layer, a
 * delayed switch, and whether music carries over into the next scene.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void SplashIsShownForAWhileThenTheMainMenu()
    {
        GameController game = Play.Start();
        Scenes.Run(1.5f);
        Assert.Equal("SplashScreen", Application.loadedLevelName);
        Assert.NotNull(game.SplashScreenController);

        Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu", 2));
        // One frame after the menu loads, its controller is set.
        Engine.Frame(Scenes.FrameTime);
        Assert.NotNull(game.MainMenuController);
        Assert.True(game.MusicPlayer.Enabled);
    }

    [Fact]
    public void StoredMusicOffLeavesTheMusicMuted()
    {
        GameController game = Play.Start(data => data.BackgroundMusic = false);
        Assert.False(game.MusicPlayer.Enabled);
    }

    [Fact]
    public void LoadingLayerCoversTheSwitchUntilTheSceneIsLoaded()
    {
        GameController game = Play.Boot();
        game.SwitchScene("LevelSelect", true);
        Scenes.Run(0.4f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // At 0.4 s the layer nearly covers the screen while MainMenu is still loaded. The next 0.3
        // s bring the new scene, and the layer is back to scale 0.
        Assert.True(game.LoadingLayer.transform.localScale.x > 0.9f);

        Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "LevelSelect", 0.3f));
        Assert.Equal(0, game.LoadingLayer.transform.localScale.x);
        Engine.Frame(Scenes.FrameTime);
        Assert.NotNull(game.LevelSelectController);
    }

    [Fact]
    public void DelayedSwitchToRankingLandsOnTheMainMenu()
    {
        GameController game = Play.Boot();
        game.SwitchScene("LevelSelect", false);
        Engine.Frame(Scenes.FrameTime);
        // Ranking is asked for after 1 s, and MainMenu is what loads.
        game.StartCoroutine(game.SwitchScene("Ranking", false, 1f));
        Scenes.Run(0.9f);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Scenes.Run(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    /// <summary>
    /// Volume stays near 1 from 101 into 102, but is near 0.7 after 0.3 s going 108 to 109 or to
    /// LevelSelect, to within 0.05.
    /// </summary>
    [Theory]
    [InlineData(101, "Level102", 1f)]
    [InlineData(108, "Level109", 0.7f)]
    [InlineData(101, "LevelSelect", 0.7f)]
    public void MusicKeepsPlayingOnlyIntoALevelOfTheSameTrack(int level, string next, float volume)
    {
        Play.Level(level);
        AudioSource audio = GameController.Instance.MusicPlayer.audioSource;
        GameController.Instance.SwitchScene(next, true);
        Scenes.Run(0.3f);
        Assert.Equal(volume, audio.volume, 0.05f);
    }
}
