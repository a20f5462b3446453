using UnityEngine;

/// <summary>
/// Controller of a level scene ("Level" + id). It plays the level's music, keeps the game paused
/// while the tutorial shows, and opens the summary when the level ends.
/// </summary>
public class LevelController : MonoBehaviour, IController
{
    public enum State { Tutorial, Normal, Summary }

    public int levelId { get; private set; }
    public LevelData levelData { get; private set; }

    public int totalPointsMax;
    public int totalPointsEarned;
    public bool MissionComplete;
    public Freddy freddy;
    public TutorialWindowScript tutorialWindow;
    public SummaryLayer summaryLayer;

    State currentState;

    void Start()
    {
        levelId = int.Parse(Application.loadedLevelName.Substring("Level".Length));
        levelData = GameController.Instance.GameDataManager.LevelDataList.Find(x => x.ID == levelId);
        GameController.Instance.ReportController(this);
        GameController.Instance.MusicPlayer.Play(levelData.Music);

        // The tutorial is optional. Its play button returns the level to Normal.
        if (tutorialWindow)
        {
            ChangeState(State.Tutorial);
        }
        else
        {
            ChangeState(State.Normal);
        }
    }

    public void GameUpdate()
    {
        if (currentState == State.Tutorial)
        {
            tutorialWindow.LocalUpdate();
        }
        else if (currentState == State.Normal)
        {
            // The level ends when the mission is complete or freddy has died.
            if (MissionComplete || (freddy && !freddy.alive))
            {
                ChangeState(State.Summary);
            }
        }
        else
        {
            summaryLayer.LocalUpdate();
        }
    }

    public void ChangeState(State newState)
    {
        if (newState == State.Tutorial)
        {
            Time.timeScale = 0;
            tutorialWindow.Show();
        }
        else if (newState == State.Normal)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
            summaryLayer.Show();
        }
        currentState = newState;
    }
}
