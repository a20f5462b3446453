using UnityEngine;

/// <summary>
/// Controller of the level select scene. It registers itself with GameController when the scene starts.
/// </summary>
public class LevelSelectController : MonoBehaviour, IController
{
    void Start()
    {
        GameController.Instance.ReportController(this);
    }

    public void GameUpdate()
    {
    }
}
