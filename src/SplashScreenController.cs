using UnityEngine;

/// <summary>
/// Controller of the first scene. After the splash has been shown for showTime real seconds, the
/// game moves on to the main menu.
/// </summary>
public class SplashScreenController : MonoBehaviour, IController
{
    public float showTime = 2f;

    void Start()
    {
        GameController.Instance.ReportController(this);
        StartCoroutine(GameController.Instance.SwitchScene("MainMenu", true, showTime));
    }

    public void GameUpdate()
    {
    }
}
