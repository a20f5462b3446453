using UnityEngine;

/// <summary>
/// Controller of the main menu scene. It registers itself with GameController when the scene starts.
/// </summary>
public class MainMenuController : MonoBehaviour, IController
{
    void Start()
    {
        GameController.Instance.ReportController(this);
    }

    public void GameUpdate()
    {
    }
}
