/*
 * Keeps one persistent audio manager across scene loads, owning a music source and an effect
 * source. Start restores each source's mute state from PlayerPrefs, where a stored 0 or a missing
 * key means muted and any other value means playing. playSound plays clips on the effect source.
 * The toggle methods flip the stored flag, then set mute from ToggleAudioScript's static flags,
 * which ToggleAudioScript updates only after calling them.
 */
using UnityEngine;

public class AudioManagerScript : MonoBehaviour
{

    [SerializeField] private AudioSource musicSource, effectSource;

    private string musicKey = "musicMute";
    private string effectKey = "effectMute";

    public static AudioManagerScript instance; // get the Script AudioManagerScript from other script


    /// <summary>
    /// The first instance claims the static slot and survives scene loads; any later copy, such as
    /// one in a reloaded scene, destroys itself.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Load Data
        if (PlayerPrefs.GetInt(musicKey, 0) == 0)
        {
            musicSource.mute = true; // Mute
        }
        else
        {
            musicSource.mute = false; // Unmute
        }

        if (PlayerPrefs.GetInt(effectKey, 0) == 0)
        {
            effectSource.mute = true; // Mute
        }
        else
        {
            effectSource.mute = false; // Unmute
        }



    }

    public void playSound(AudioClip clip)
    {
        effectSource.PlayOneShot(clip);
    }



    public void toggleMusic()
    {
        if (PlayerPrefs.GetInt(musicKey, 0) == 0)
        {
            PlayerPrefs.SetInt(musicKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(musicKey, 0);
        }

        // musicOn still holds the state from before this toggle, so music that was on gets muted.
        if (ToggleAudioScript.musicOn)
        {
            //Turn off
            musicSource.mute = true;
        }
        else
        {
            //Turn on
            musicSource.mute = false;
        }
    }

    public void toggleEffect()
    {
        if (PlayerPrefs.GetInt(effectKey, 0) == 0)
        {
            PlayerPrefs.SetInt(effectKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(effectKey, 0);
        }

        if (ToggleAudioScript.effectOn)
        {
            //Turn off
            effectSource.mute = true;
        }
        else
        {
            //Turn on
            effectSource.mute = false;
        }

    }
}
