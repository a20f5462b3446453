/*
 * Plays levels through the Play helper and checks each level's flow. This covers the tutorial
 * pause, saving the score when the mission ends, the summary's text, medals and highscore badge,
 * replay, and where Next leads.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TutorialPausesUntilPlayAndTheMissionOpensTheSummary()
    {
        LevelController level = Play.Level(101);
        Assert.Equal(101, level.levelId);
        Assert.Equal("Laboratorium", GameController.Instance.MusicPlayer.audioSource.clip.name);
        // The tutorial holds the level at time scale 0 until Play is clicked.
        Assert.Equal(0, Time.timeScale);

        Scenes.Click(level.tutorialWindow.playButton);
        Assert.Equal(1, Time.timeScale);
        Scenes.Run(0.5f);
        Assert.Null(GameController.Instance.UserDataManager.GetUserData(101));

        level.totalPointsEarned = 200;
        level.MissionComplete = true;
        // Within 2.5 s of the mission ending, the game pauses again and stores the 200 points.
        Scenes.Run(2.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(200, GameController.Instance.UserDataManager.GetUserData(101).Points);
        Assert.Equal(101, level.summaryLayer.transform.position.y);
    }

    [Fact]
    public void SummaryCountsToThePointsWithTheMedalsTheyReach()
    {
        Play.Level(101);
        SummaryLayer summary = Play.Finish(180);
        Assert.Equal("Well done!", summary.summaryText.text);
        Assert.Equal("180", summary.finalScoreText.text);
        Assert.True(summary.scoreBall1.isVisible);
        Assert.True(summary.scoreBall2.isVisible);
        Assert.False(summary.scoreBall3.isVisible);
        Scenes.Run(0.5f);
        // With no earlier record, 180 is a new highscore, so its badge has grown to 0.9 by now.
        Assert.Equal(0.9f, summary.highscoreGO.transform.localScale.x);
        Assert.True(summary.nextButton.gameObject.activeSelf);
    }

    [Fact]
    public void RecordIsReplacedOnlyByAHigherScoreAndSaved()
    {
        Play.Level(101, data => data.UserDataList.Add(new UserDataManager.UserData(101, 200, 250)));
        SummaryLayer summary = Play.Finish(180);
        Scenes.Run(0.5f);
        Assert.Equal(200, GameController.Instance.UserDataManager.GetUserData(101).Points);
        // 180 does not beat the stored 200, so the record stays and the badge stays at scale 0.
        Assert.Equal(0, summary.highscoreGO.transform.localScale.x);

        Scenes.Click(summary.replayButton);
        Assert.True(Scenes.RunUntil(() => !summary, 2));
        // One more frame lets the reloaded level start before it is finished again.
        Engine.Frame(Scenes.FrameTime);
        Play.Finish(220);
        // A fresh manager reads the file, so 220 must have been written to disk.
        UserDataManager saved = new UserDataManager();
        saved.Read();
        Assert.Equal(220, saved.GetUserData(101).Points);
    }

    /// <summary>
    /// Each case fails a different way: too few points, an unfinished mission, or a dead freddy.
    /// </summary>
    [Theory]
    [InlineData(50, true, true)]
    [InlineData(180, false, false)]
    [InlineData(180, true, false)]
    public void FailedLevelShowsFailAndHidesNext(int points, bool missionComplete, bool alive)
    {
        Play.Level(101);
        SummaryLayer summary = Play.Finish(points, missionComplete, alive);
        Assert.Equal("Fail!", summary.summaryText.text);
        Assert.False(summary.nextButton.gameObject.activeSelf);
        Assert.False(summary.scoreBall1.isVisible);
    }

    [Fact]
    public void NextAfterLevel108RaisesTheChapterReached()
    {
        Play.Level(108);
        Scenes.Click(Play.Finish(200).nextButton);
        // Next after 108 raises the reached chapter to 2 before Level109 loads.
        Assert.Equal(2, GameController.Instance.UserDataManager.ChapterReached);
        Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "Level109", 2));
    }

    [Fact]
    public void NextAfterTheLastLevelAsksForTheNickOnTheMainMenu()
    {
        Play.Level(902);
        Scenes.Click(Play.Finish(200).nextButton);
        // Next after 902 sets the nick prompt and returns to MainMenu.
        Assert.True(GameController.Instance.PromptEnterNick);
        Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu", 2));
    }
}
