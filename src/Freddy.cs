using UnityEngine;

/// <summary>
/// The player's character. A level ends when he is no longer alive.
/// </summary>
public class Freddy : MonoBehaviour
{
    public bool alive = true;
}
