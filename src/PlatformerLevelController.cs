using UnityEngine;

/// <summary>
/// Controller of the platformer level scene. It registers itself with GameController when the scene starts.
/// </summary>
public class PlatformerLevelController : MonoBehaviour, IController
{
    void Start()
    {
        GameController.Instance.ReportController(this);
    }

    public void GameUpdate()
    {
    }
}
