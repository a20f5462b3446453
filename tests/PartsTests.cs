/*
 * Checks the game's smaller parts one by one: black screen fades, chapter and level data, medal
 * thresholds, swipes, music fading, the saved player file, social links, CounterLog and
 * TestScript's animator flags. Tests that need GameController.Instance start from Play.Boot, and
 * the data tests build their managers directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests
{
    [Fact]
    public void BlackScreenFadesInAndOutToItsTargets()
    {
        BlackScreen blackScreen = Play.Boot().BlackScreenObject;
        OTSprite sprite = blackScreen.GetComponent<OTSprite>();
        blackScreen.FadeInTo(0.8f, 0f, 2f);
        Scenes.Run(0.2f);
        // After 0.2 s the fade has covered only part of the way to 0.8. By 0.5 s it has reached
        // 0.8 and settled in Static.
        Assert.InRange(sprite.alpha, 0.3f, 0.5f);
        Scenes.Run(0.3f);
        Assert.Equal(0.8f, sprite.alpha);
        Assert.Equal(BlackScreen.BlackScreenState.Static, blackScreen.CurrentState);

        blackScreen.FadeOutTo(null);
        Scenes.Run(0.5f);
        Assert.Equal(0f, sprite.alpha);

        blackScreen.FadeInTo(null, 0f);
        Scenes.Run(0.2f);
        // A scene switch begun mid fade-in still ends with alpha at 0.
        GameController.Instance.SwitchScene("MainMenu", false);
        Scenes.Run(0.5f);
        Assert.Equal(0f, sprite.alpha);
    }

    [Fact]
    public void ChaptersHoldTheirLevels()
    {
        GameDataManager data = new GameDataManager();
        data.ReadData();
        // Chapters 1, 2 and 900 hold 8, 9 and 2 levels, and the flat list holds all 19.
        Assert.Equal(new[] { 1, 2, 900 }, data.ChapterDataList.Select(chapter => chapter.ID));
        Assert.Equal(8, data.ChapterDataList[0].LevelDataList.Count);
        Assert.Equal(9, data.ChapterDataList[1].LevelDataList.Count);
        Assert.Equal(new[] { 901, 902 }, data.ChapterDataList[2].LevelDataList.Select(level => level.ID));
        Assert.Equal(19, data.LevelDataList.Count);
    }

    /// <summary>
    /// Medals follow points as a percentage: 90 gives gold, 70 silver, 30 bronze and 29 none. Level
    /// 555 stays unranked even at 100 of 100, and so does a null record.
    /// </summary>
    [Theory]
    [InlineData(101, 90, GameDataManager.RankingBall.Gold)]
    [InlineData(101, 70, GameDataManager.RankingBall.Silver)]
    [InlineData(101, 30, GameDataManager.RankingBall.Bronze)]
    [InlineData(101, 29, GameDataManager.RankingBall.Unranked)]
    [InlineData(555, 100, GameDataManager.RankingBall.Unranked)]
    public void RankingBallFollowsThePercentageOfTheStoredMaximum(int levelId, int points, GameDataManager.RankingBall ball)
    {
        GameDataManager data = new GameDataManager();
        data.ReadData();
        Assert.Equal(ball, data.GetRankingBall(new UserDataManager.UserData(levelId, points, 100)));
        Assert.Equal(GameDataManager.RankingBall.Unranked, data.GetRankingBall(null));
    }

    [Fact]
    public void QuickSwipeGivesItsDirectionAndASlowOneNone()
    {
        InputHelper input = Play.Boot().InputHelper;
        Engine.Frame(Scenes.FrameTime, Touch(TouchPhase.Began, 0, 0));
        Engine.Frame(Scenes.FrameTime, Touch(TouchPhase.Ended, 120, 30));
        Assert.True(input.Swiped);
        // A 120-pixel move, mostly along x and ended on the next frame, counts as a swipe right.
        Assert.Equal(1, input.SwipeType.x);
        Assert.Equal(0, input.SwipeType.y);
        Engine.Frame(Scenes.FrameTime);
        // Swiped holds for a single frame only.
        Assert.False(input.Swiped);

        Engine.Frame(Scenes.FrameTime, Touch(TouchPhase.Began, 0, 0));
        Scenes.Run(0.6f);
        Engine.Frame(Scenes.FrameTime, Touch(TouchPhase.Ended, 0, 200));
        // Taking 0.6 s, even a 200-pixel move is no swipe.
        Assert.False(input.Swiped);
    }

    static Touch Touch(TouchPhase phase, float x, float y)
    {
        // Only phase and position are set, and the other Touch fields keep their defaults.
        return new Touch { phase = phase, position = new Vector2(x, y) };
    }

    [Fact]
    public void PlayingTrackIsNotRestartedAndAFadeOutStopsAtItsTarget()
    {
        MusicPlayer music = Play.Boot().MusicPlayer;
        music.Play("Laboratorium");
        // Stop(0.25) fades the volume down to 0.25 and holds it there instead of silencing the
        // track.
        music.Stop(0.25f);
        Scenes.Run(1f);
        Assert.Equal(0.25f, music.audioSource.volume);

        music.Play("Laboratorium");
        // Playing the track that is already playing does not restart it: the volume stays at 0.25
        // and then fades back up to 1.
        Assert.Equal(0.25f, music.audioSource.volume);
        Scenes.Run(1f);
        Assert.Equal(1f, music.audioSource.volume);
    }

    [Fact]
    public void SavedUserDataIsReadBackFromItsFile()
    {
        // An empty folder, so Read falls back to defaults: music and effects on, chapter 1.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        UserDataManager data = new UserDataManager();
        data.Read();
        Assert.True(data.BackgroundMusic && data.SoundEffects);
        Assert.Equal(1, data.ChapterReached);

        data.PlayerName = "Ann";
        data.SoundEffects = false;
        data.ChapterReached = 2;
        data.UserDataList.Add(new UserDataManager.UserData(101, 120, 250));
        data.UserDataList.Add(new UserDataManager.UserData(102, 80, 240));
        data.Save();

        UserDataManager read = new UserDataManager();
        read.Read();
        Assert.Equal("Ann", read.PlayerName);
        Assert.False(read.SoundEffects);
        Assert.Equal(2, read.ChapterReached);
        // 120 + 80 points.
        Assert.Equal(200, read.GetTotalPoints());
        Assert.Equal(240, read.GetUserData(102).MaxPoints);
        Assert.Null(read.GetUserData(103));
    }

    [Fact]
    public void SocialLinksOpenTheirAddresses()
    {
        GameController game = Play.Boot();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Each opened address is expected as an OpenURL line on the console, so output is captured
        // here. finally restores the console even if a call throws.
        Console.SetOut(output);
        try
        {
            game.OpenMTTwitter();
            game.OpenShareFacebook();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(
            "OpenURL: https://twitter.com/ExampleStudioGames" + Environment.NewLine +
            "OpenURL: https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/pages/Example-Game/000000000000000" + Environment.NewLine,
            output.ToString());
    }

    [Fact]
    public void CounterLogCountsFromOne()
    {
        Assert.Equal(1, CounterLog.getCounter());
        Assert.Equal(2, CounterLog.getCounter());
    }

    [Fact]
    public void TestScriptSetsTheAnimatorFlags()
    {
        Engine.Reset();
        GameObject freddy = new GameObject("Freddy");
        Animator animator = freddy.AddComponent<Animator>();
        TestScript script = freddy.AddComponent<TestScript>();
        script.isJump = true;
        script.isAlive = false;
        Engine.Frame(Scenes.FrameTime);
        // One frame after the fields are set, Jump and FreddyDead are on and Spit stays off.
        Assert.True(animator.GetBool("Jump"));
        Assert.True(animator.GetBool("FreddyDead"));
        Assert.False(animator.GetBool("Spit"));
    }
}
