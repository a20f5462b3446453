// Stand-in for the Orthello 2D framework: sprites keep their alpha, depth and text; nothing is drawn.
using UnityEngine;

public class OTSprite : MonoBehaviour
{
    public float alpha = 1;
    public int depth;
}

public class OTTextSprite : OTSprite
{
    public string text = "";
}

public static class OTDebug
{
    public static void Message(string message)
    {
        Debug.Log(message);
    }
}
