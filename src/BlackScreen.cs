/*
 * Drives a full-screen sprite's alpha toward a target value, so it works as a fade overlay.
 * FadeInTo or FadeOutTo picks the direction and the target. GameController then calls LocalUpdate
 * each frame, which moves alpha until it lands on the target and the state returns to Static.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour
{
    public enum BlackScreenState
    {
        FadeIn,
        Static,
        FadeOut
    }

    private OTSprite sprite;
    public BlackScreenState CurrentState = BlackScreenState.Static;
    public float DefaultSpeed = 1f;
    public int DefaultDepth = -500;    

    /// <summary>
    /// Alpha change per unit of Utilities.realDeltaTime. It carries over from one fade to the next,
    /// because Fade replaces it only when a speed is passed.
    /// </summary>
    private float currentSpeed = 1f;
    private float targetAlpha = 1f;

    private void Awake()
    {
        sprite = GetComponent<OTSprite>();
    }

    public void RestoreDefaults()
    {
        CurrentState = BlackScreenState.Static;
        sprite.alpha = 0f;
        sprite.depth = DefaultDepth;
        currentSpeed = DefaultSpeed;
    }

    public void LocalUpdate()
    {
        // Steps alpha by currentSpeed times the frame's delta and snaps to the target once within
        // 0.01. Example: alpha 0.5, target 1, speed 1 and delta 0.5 give 1.0, which is above 0.99,
        // so alpha becomes exactly 1 and the state turns Static. A fade-in to a target below the
        // current alpha snaps on its first step.
        if (CurrentState == BlackScreenState.FadeIn)
        {
            float newAlpha = sprite.alpha + currentSpeed * Utilities.realDeltaTime;
            if (newAlpha > (targetAlpha - 0.01))
            {
                CurrentState = BlackScreenState.Static;
                sprite.alpha = targetAlpha;
            }
            else
                sprite.alpha = newAlpha;
        }
        else if (CurrentState == BlackScreenState.FadeOut)
        {
            float newAlpha = sprite.alpha - currentSpeed * Utilities.realDeltaTime;
            if (newAlpha < (targetAlpha + 0.01))
            {
                CurrentState = BlackScreenState.Static;
                sprite.alpha = targetAlpha;
            }
            else
                sprite.alpha = newAlpha;
        }
    }

    public void FadeInTo(
        float? alphaTo,
        float? alphaFrom = null,
        float? speed = null,
        int? depth = null)
    {
        // The state is set before Fade, so any alpha, speed or depth not passed keeps its previous
        // value.
        CurrentState = BlackScreenState.FadeIn;
        if (alphaTo == null)
        {
            alphaTo = 1;
        }
        Fade(   alphaTo.Value,
                alphaFrom,
                speed,
                depth);
    }

    public void FadeOutTo(
        float? alphaTo,
        float? alphaFrom = null,
        float? speed = null,
        int? depth = null)
    {
        CurrentState = BlackScreenState.FadeOut;
        if (alphaTo == null)
        {
            alphaTo = 0;
        }
        Fade(   alphaTo.Value,
                alphaFrom,
                speed,
                depth);
    }

    void Fade(
        float alphaTo,
        float? alphaFrom,
        float? speed = null,
        int? depth = null)
    {
        targetAlpha = alphaTo;
        if (alphaFrom != null)
        {
            sprite.alpha = alphaFrom.Value;
        }
        if (speed != null)
        {
            currentSpeed = speed.Value;
        }
        if (depth != null)
        {
            sprite.depth = depth.Value;
        }
    }
}
