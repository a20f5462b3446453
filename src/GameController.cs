/*
 * Persistent hub that owns the game's services, forwards each frame to the active scene controller
 * and switches scenes. Each scene's controller registers through ReportController, which makes it
 * the one Update drives. A scene switch can show a loading layer and fade the music; once the new
 * scene is loaded, the loading layer and the black screen are reset. Other scripts reach this
 * object through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    private static GameController _instance = null;
    public static GameController Instance { get { return _instance; } private set { _instance = value; } }

    public GameObject LoadingLayer;
    public BlackScreen BlackScreenObject;

    private IController currentController;
    private float timer;
    string scene = "SplashScreen";

    public bool PromptEnterNick { get; set; }

    public MainMenuController MainMenuController { get; private set; }
    public SplashScreenController SplashScreenController { get; private set; }
    public LevelController LevelController { get; private set; }
    public LevelSelectController LevelSelectController { get; private set; }
    public RankingController RankingController { get; private set; }
    public PlatformerLevelController PlatformerLevelController { get; private set; }
    public MusicPlayer MusicPlayer { get; private set; }
    public InputHelper InputHelper { get; private set; }
    public GameDataManager GameDataManager {get; private set;}
    public UserDataManager UserDataManager { get; private set; }
    public HighscoreService HighscoreService { get; private set; }

    void Awake()
    {
        // Instance is set before the services are built, and UserDataManager.Read runs before its
        // BackgroundMusic flag is checked.
        Instance = this;
        MusicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
        InputHelper = new InputHelper();
        InputHelper.Active = true;
        GameDataManager = new GameDataManager();
        GameDataManager.ReadData();
        UserDataManager = new UserDataManager();
        UserDataManager.Read();
        HighscoreService = new HighscoreService();

        if (UserDataManager.BackgroundMusic)
            MusicPlayer.Enabled = true;
    }

    void Start()
    {
        // Keeps the parent object, and with it this controller, alive across Application.LoadLevel
        // calls.
        DontDestroyOnLoad(transform.parent);
    }

    public void SendHighscore()
    {
        int ptsAmount = UserDataManager.GetTotalPoints();
        string player_name = UserDataManager.PlayerName;
        GameController.Instance.HighscoreService.UpdateScoreAsync(player_name, ptsAmount);
    }

    void Update()
    {
        // Called ahead of the input, fade and controller updates in the same frame. A controller
        // must have been registered through ReportController before the first Update, or
        // GameUpdate is called on null.
        Utilities.UpdateRealTime();

        InputHelper.Update();
        BlackScreenObject.LocalUpdate();
        
        currentController.GameUpdate();
    }

    void OnLevelWasLoaded(int level)
    {
        // Collapses the loading layer instantly (time 0) and resets the fade overlay in each newly
        // loaded scene.
        iTween.ScaleTo(LoadingLayer, new Vector3(0.0f, 0.0f, 1f), 0.0f);
        BlackScreenObject.RestoreDefaults();
    }

    /// <summary>
    /// Each overload stores the controller in its typed property, where other scripts read it, and
    /// makes it the one Update drives.
    /// </summary>
    public void ReportController(MainMenuController controller)
    {
        MainMenuController = controller;
        currentController = controller;
    }

    public void ReportController(SplashScreenController controller)
    {
        SplashScreenController = controller;
        currentController = controller;
    }

    public void ReportController(LevelSelectController controller)
    {
        LevelSelectController = controller;
        currentController = controller;
    }

    public void ReportController(LevelController controller)
    {
        LevelController = controller;
        currentController = controller;
    }
    public void ReportController(RankingController controller)
    {
        RankingController = controller;
        currentController = controller;
    }
    public void ReportController(PlatformerLevelController controller)
    {
        PlatformerLevelController = controller;
        currentController = controller;
    }

    public void SwitchScene(string scene, bool showLoading)
    {
        StartSwitchScene(scene, showLoading);
    }

    public IEnumerator SwitchScene(string scene, bool showLoading, float waitTime)
    {
        // Waits waitTime seconds of Time.realtimeSinceStartup, which ignores timeScale, so the
        // delay also passes while timeScale is 0. This method must be run with StartCoroutine.
        timer = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < timer)
        {
            yield return 0;
        }
        StartSwitchScene(scene, showLoading);
    }

    private void StartSwitchScene(string scene, bool showLoading)
    {
        Debug.Log("scene:" + scene);
        // Ranking is never loaded by name: it is redirected to MainMenu, and callers such as
        // SummaryLayer set PromptEnterNick beforehand.
        if (scene.Equals("Ranking"))
        {
            scene = "MainMenu";
        }
        
        // Stored before StopMusic runs, so StopMusic compares against the scene about to load.
        this.scene = scene;

        if (showLoading)
        {
            StopMusic();
            iTween.ScaleTo(LoadingLayer, iTween.Hash("ignoretimescale", true, "x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            // Loading waits 0.51 s, just past the 0.5 s scale-in of the loading layer.
            StartCoroutine(LoadLevel(0.51f));
        }
        else
        {
            LoadLevel();
        }
    }

    private void StopMusic()
    {
        // Music keeps playing when the switch leaves a level for a Level scene other than
        // LevelSelect and the level after the current one either has the same Music or does not
        // exist. Example: from level 101, level 102 also uses Laboratorium, so nothing stops. From
        // level 108, level 109 uses DeepSea, so the music fades to 0.
        if (currentController == LevelController && scene.Contains("Level") && !scene.Contains("LevelSelect"))
        {
            LevelData nextLevelData = GameDataManager.LevelDataList.Find(x => x.ID == LevelController.levelId + 1);
            if (nextLevelData != null && LevelController.levelData.Music != nextLevelData.Music)
            {
                MusicPlayer.Stop(0);
            }
        }
        else
        {
            MusicPlayer.Stop(0);
        }
    }

    public void LoadLevel()
    {
        // Resets timeScale so the new scene does not start paused or slowed.
        Time.timeScale = 1;
        Application.LoadLevel(scene);
    }

    IEnumerator LoadLevel(float waitTime)
    {
        timer = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < timer)
        {
            yield return 0;
        }
        Time.timeScale = 1;
        Application.LoadLevel(scene);
    }

    public void OpenFreddyFacebook()
    {
        Application.OpenURL("https://www.facebook.com/pages/Example-Game/000000000000000");
    }

    public void OpenFreddyWWW()
    {
    }

    public void OpenRate()
    {
    }

    public void OpenMTFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
    }

    public void OpenRennonixWWW()
    {
        Application.OpenURL("http://studio.example/");
    }

    public void OpenMTTwitter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudioGames");
    }

    public void OpenMTYouTube()
    {
        Application.OpenURL("http://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void OpenShareTwitter()
    {
        Application.OpenURL("https://twitter.com/intent/tweet?url=https://www.facebook.com/pages/Example-Game/000000000000000");
    }

    public void OpenShareFacebook()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/pages/Example-Game/000000000000000");
    }
}
