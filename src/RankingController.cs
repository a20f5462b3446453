using UnityEngine;

/// <summary>
/// Controller of the ranking scene. It registers itself with GameController when the scene starts.
/// </summary>
public class RankingController : MonoBehaviour, IController
{
    void Start()
    {
        GameController.Instance.ReportController(this);
    }

    public void GameUpdate()
    {
    }
}
