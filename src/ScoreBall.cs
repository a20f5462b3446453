using UnityEngine;

/// <summary>
/// A medal on the summary panel. It stays hidden (scale 0) until Show.
/// </summary>
public class ScoreBall : MonoBehaviour
{
    public bool isVisible { get; private set; }

    public void Show()
    {
        isVisible = true;
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true, "x", 1, "y", 1, "time", 0.4f, "easetype", iTween.EaseType.easeOutBack));
    }
}
