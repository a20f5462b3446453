/*
 * Plays background music on one AudioSource and fades its volume. Play loads a clip by resource
 * name or fades the current clip back up. Stop fades down to a target volume. Update moves the
 * volume by 1/fadeTime per unit of Utilities.realDeltaTime.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public enum State { FadeIn, Normal, FadeOut }

    public float fadeTime;
    public AudioSource audioSource;
    
    private State state;
    private float fadeOutTarget;

    public bool Enabled
    {
        get
        {
            return !audioSource.mute;
        }
        set
        {
            audioSource.mute = !value;
        }
    }

    public void Play(string newAudioClip)
    {
        // Only a different clip name restarts playback at full volume. Asking for the clip already
        // loaded fades it back up without restarting it.
        if (audioSource.clip == null || audioSource.clip.name != newAudioClip)
        {
            state = State.Normal;
            audioSource.clip = Resources.Load(newAudioClip) as AudioClip;
            audioSource.volume = 1;
            audioSource.Play();
        }
        else
        {
            // wracaj na normalna glosnosc jesli trzeba
            // nie pozwol na zatrzymanie jej calkowicie
            state = State.FadeIn;
        }
    }

    public void Stop(float fadeOutTarget = 0)
    {
        // fadeOutTarget - cel na jaki wyciszamy. Mozna go ustawic np na 0.1 zeby muzyka ciagle cicho grala. 
        this.fadeOutTarget = fadeOutTarget;
        // The source is never stopped: the volume settles at fadeOutTarget, so a later Play of the
        // same clip can fade it back in.
        state = State.FadeOut;
    }

    void Update()
    {
        switch (state)
        {
            case State.FadeIn:
                // Example: with fadeTime 2, a fade from 1 to 0 takes 2 units of realDeltaTime.
                audioSource.volume += Utilities.realDeltaTime / fadeTime;
                if (audioSource.volume >= 1)
                {
                    audioSource.volume = 1;
                    state = State.Normal;
                }
                break;
            case State.FadeOut:
                audioSource.volume -= Utilities.realDeltaTime / fadeTime;
                if (audioSource.volume <= fadeOutTarget)
                {
                    audioSource.volume = fadeOutTarget;
                    state = State.Normal;
                }
                break;
        }
    }
}
