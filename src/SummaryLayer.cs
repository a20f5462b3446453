/*
 * End-of-level summary panel. Show reads the result from LevelController, saves it if it beats the
 * stored score, submits the highscore and starts the sequence. LocalUpdate then waits, slides the
 * panel in and counts the points up while revealing score balls, with ChangeState applying each
 * state's visual effects. The three buttons each start a delayed scene switch and slide the panel
 * out.
 */
using UnityEngine;

public class SummaryLayer : MonoBehaviour {

    public enum State { Init, ShowDelay, Showing, CountingPoints, CountingDone, End }
    
    public ScoreBall scoreBall1;
    public ScoreBall scoreBall2;
    public ScoreBall scoreBall3;
    public OTTextSprite summaryText;
    public OTTextSprite finalScoreText;
    public GameObject highscoreGO;
    public UIButton replayButton;
    public UIButton levelSelectButton;
    public UIButton nextButton;


    State currentState;
    float timer;
    float currentPoints;
    float pointsPerSecond;

    int totalPointsMax;         // punkty mozliwe do zdobycia w poziomie 
    int totalPointsEarned;      // punkty zdobyte w tym wywolaniu 
    /// <summary>
    /// Stays 0 when the level had no saved result, so any positive winning score shows the
    /// highscore marker.
    /// </summary>
    int scoreToBeat;            // punkty w dotychczasowym najlepszym wyniku

    /// <summary>
    /// Point thresholds, derived in Show from the level's percentage thresholds.
    /// </summary>
    int bronzeThreshold;
    int silverThreshold;
    int goldThreshold;
    static AudioClip pointsClip;

    static readonly string summaryTextWin = "Well done!";
    static readonly string summaryTextLose = "Fail!";
    static readonly float slideDelay = 1f;
    static readonly float slideTime = 1f;
    static readonly float countingTime = 3f;

    void Start() {

        replayButton.onClickButton += new GameObjectDelegate(replayButton_onClickButton);
        levelSelectButton.onClickButton += new GameObjectDelegate(MenuButton_onClickButton);
        nextButton.onClickButton += new GameObjectDelegate(NextButton_onClickButton);
    }

    void replayButton_onClickButton(GameObject sender)
    {
        StartCoroutine(GameController.Instance.SwitchScene(Application.loadedLevelName, true, 0.5f));
        ChangeState(State.End);
    }

    void MenuButton_onClickButton(GameObject sender)
    {
        StartCoroutine(GameController.Instance.SwitchScene("LevelSelect", true, 0.3f));
        ChangeState(State.End);
    }

    void NextButton_onClickButton(GameObject sender)
    {
        // The next level is the current ID plus one, which crosses chapters, for example from 108
        // to 109.
        int nextLevelId = GameController.Instance.LevelController.levelId + 1;
        LevelData nextLevelData = GameController.Instance.GameDataManager.LevelDataList.Find(x => x.ID == nextLevelId);
        
        // Leaving level 108 or later raises ChapterReached by one when it is at most 1.
        if (nextLevelId > 108 && GameController.Instance.UserDataManager.ChapterReached <= 1)
        {
        	if (GameController.Instance.UserDataManager.ChapterReached <= 2)
        		GameController.Instance.UserDataManager.ChapterReached++;
        }
        
        if (nextLevelData != null)
        {
            StartCoroutine(GameController.Instance.SwitchScene("Level" + nextLevelId, true, 0.5f));
        }
        else
        {
            // When no next level exists, the game goes to Ranking, which GameController loads as
            // MainMenu, with PromptEnterNick set.
            GameController.Instance.PromptEnterNick = true;
            StartCoroutine(GameController.Instance.SwitchScene("Ranking", true, 0.5f));
        }

        ChangeState(State.End);
    }

    void Hide()
    {
        iTween.MoveTo(gameObject,iTween.Hash( "ignoretimescale",true,"y", 1300,"time",0.8f,"easetype",iTween.EaseType.easeInQuint));
    }

    public void Show()
    {
        LevelData levelData = GameController.Instance.LevelController.levelData;

        totalPointsMax = GameController.Instance.LevelController.totalPointsMax;
        totalPointsEarned = GameController.Instance.LevelController.totalPointsEarned;
        // Example: 200 max points with MinBronze 30, MinSilver 65 and MinGold 90 give thresholds
        // of 60, 130 and 180. The int cast drops any fraction.
        bronzeThreshold = (int)(levelData.MinBronze / 100.0f * totalPointsMax);
        silverThreshold = (int)(levelData.MinSilver / 100.0f * totalPointsMax);
        goldThreshold = (int)(levelData.MinGold / 100.0f * totalPointsMax);

        UserDataManager.UserData userData = GameController.Instance.UserDataManager.GetUserData(levelData.ID);

        //Rekord jest bijty
        if (userData == null)
        {
            // A first result is stored as it is, even for a failed level. An existing result is
            // overwritten only by a higher score.
            userData = new UserDataManager.UserData(levelData.ID, totalPointsEarned, totalPointsMax);
            GameController.Instance.UserDataManager.UserDataList.Add(userData);
            GameController.Instance.UserDataManager.Save();
        }
        else
        {
            scoreToBeat = userData.Points;

            if (totalPointsEarned > scoreToBeat)
            {
                // aktualizuj punkty tylko gdy sa wieksze od dotychczasowych
                userData.Points = totalPointsEarned;
                userData.MaxPoints = totalPointsMax;
                GameController.Instance.UserDataManager.Save();
            }
        }

        // The total is submitted after every level, whether or not the record changed.
        GameController.Instance.SendHighscore();
        
        if (LevelFailed())
        {
            nextButton.gameObject.SetActive(false);
        }
        
        // The counting speed is set so that the full maximum would take countingTime (3) seconds,
        // and earned points stop earlier. Example: 300 max points give 100 per second, so 150
        // earned points count up in 1.5 seconds.
        pointsPerSecond = totalPointsMax / countingTime;
        timer = Time.realtimeSinceStartup;
        ChangeState(State.ShowDelay);

        Utilities.ClearRealTime();
    }

    public void LocalUpdate()
    {
        if (currentState == State.ShowDelay)
        {
            // The panel waits slideDelay (1 s) after Show, then slides in over slideTime (1 s).
            if (Time.realtimeSinceStartup > timer + slideDelay)
            {
                timer = Time.realtimeSinceStartup;
                ChangeState(State.Showing);
            }

        }
        else if (currentState == State.Showing)
        {
            if (Time.realtimeSinceStartup > timer + slideTime)
            {
                timer = Time.realtimeSinceStartup;

                // A failed level skips counting and goes straight to the result text.
                if (LevelFailed())
                {
                    ChangeState(State.CountingDone);
                }
                else
                {    
                    ChangeState(State.CountingPoints);
                }
            }
        }
        else if (currentState == State.CountingPoints)
        {
            if (
                GameController.Instance.UserDataManager.SoundEffects &&
                pointsClip != null)
            {
                AudioSource.PlayClipAtPoint(
                    pointsClip,
                    new Vector2(0, 0),
                    1.0f);
                Debug.Log("Play pointsClip");
            }
            currentPoints += pointsPerSecond * Utilities.realDeltaTime;

            // Clamping happens before the ball checks, so the frame that reaches the final score
            // still reveals every ball it covers. A score of 0 ends counting at once and shows no
            // ball.
            if (currentPoints > totalPointsEarned ||
                totalPointsEarned == 0)
            {
                currentPoints = totalPointsEarned;
                ChangeState(State.CountingDone);
            }

            // Example: with thresholds of 60, 130 and 180 and 150 points earned, balls 1 and 2
            // appear as the count passes 60 and 130, and ball 3 never does.
            if (currentPoints >= bronzeThreshold && scoreBall1.isVisible == false
                && totalPointsEarned > 0)
            {
                scoreBall1.Show();
            }

            if (currentPoints >= silverThreshold && scoreBall2.isVisible == false
                && totalPointsEarned > 0)
            {
                scoreBall2.Show();
            }

            if (currentPoints >= goldThreshold && scoreBall3.isVisible == false
                && totalPointsEarned > 0)
            {
                scoreBall3.Show();
            }

            // Shown truncated to a whole number.
            finalScoreText.text = ((int)currentPoints).ToString();
        }
    }
    

    private void ChangeState(State newState)
    {

        // Effects run on entering a state: Showing slides the panel to y 101, CountingDone shows
        // the result text, and End slides the panel away.
        if (newState == State.Showing)
        {
            iTween.MoveTo(gameObject,iTween.Hash( "ignoretimescale",true,"y", 101,"time",slideTime,"easetype",iTween.EaseType.easeOutQuint));
        }
        else if (newState == State.CountingDone)
        {
            if (LevelFailed())
            {
                summaryText.text = summaryTextLose;
            }
            else
            {
                summaryText.text = summaryTextWin;

                // The highscore marker pops in only for a win above the previous best.
                if (totalPointsEarned > scoreToBeat)
                {
                    iTween.ScaleTo(highscoreGO,iTween.Hash( "ignoretimescale",true,"x", 0.9f,"y", 0.9f,"time",0.4f,"easetype",iTween.EaseType.easeOutBack));
                }
            }

            iTween.ScaleTo(summaryText.gameObject,iTween.Hash( "ignoretimescale",true,"x", 1.0f,"y", 1.0f,"time",0.4f,"easetype",iTween.EaseType.easeOutBack));
        }
        else if (newState == State.End)
        {
            Hide();
        }

        currentState = newState;
    }

    private bool LevelFailed()
    {
        // A level counts as failed when the score is below the bronze threshold, when it has no
        // points, when the mission is incomplete or when the freddy object is dead.
        if (totalPointsEarned < bronzeThreshold ||
            totalPointsEarned <= 0 ||
            !GameController.Instance.LevelController.MissionComplete ||
            !FreddyAliveOrNotExist() )
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    private bool FreddyAliveOrNotExist()
    {
        // Unity's implicit bool check treats a missing or destroyed freddy object as absent, which
        // does not fail the level.
        if (!GameController.Instance.LevelController.freddy)
        {
            return true;
        }
        
        if (!GameController.Instance.LevelController.freddy.alive)
        {
            return false;
        }
        
        return true;
    }
}
