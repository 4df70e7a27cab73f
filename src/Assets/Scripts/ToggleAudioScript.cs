/*
 * Drives a music or effect mute button. Start shows the icon matching the stored PlayerPrefs flag.
 * toggle has AudioManagerScript flip the flag and mute state, then refreshes the icon and the
 * static musicOn or effectOn. AudioManagerScript reads those statics on its next toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleAudioScript : MonoBehaviour
{
    public Sprite OffSprite;
    public Sprite OnSprite;
    public Button but;
    public static bool musicOn, effectOn;
    [SerializeField] private bool _toggleMusic,_toggleEffect;

    /// <summary>
    /// These keys must match AudioManagerScript's, since both classes read and write the same
    /// PlayerPrefs entries.
    /// </summary>
    private string musicKey = "musicMute";
    private string effectKey = "effectMute";

    // Start is called before the first frame update
    void Start()
    {
        if (_toggleMusic) changeImage(musicKey);
        if (_toggleEffect) changeImage(effectKey);
    }

    public void toggle()
    {
        if (_toggleMusic)
        {
            AudioManagerScript.instance.toggleMusic();
            changeImage(musicKey);
            // Read after toggleMusic, so this sees the flipped value: 1 sets musicOn true.
            if (PlayerPrefs.GetInt(musicKey, 0) == 0)
            {
                //Turn off
                musicOn = false;
            }
            else
            {
                //Turn on
                musicOn = true;
            }
        }

        if (_toggleEffect)
        {
            AudioManagerScript.instance.toggleEffect();
            changeImage(effectKey);
            if (PlayerPrefs.GetInt(effectKey, 0) == 0)
            {
                //Turn off
                effectOn = false;
            }
            else
            {
                //Turn on
                effectOn = true;
            }
        }

    }
    
    public void changeImage(string key)
    {
        // A missing key reads as 0 and shows OffSprite, matching the muted default in
        // AudioManagerScript.Start.
        if (PlayerPrefs.GetInt(key, 0) == 0)
        {
            but.image.sprite = OffSprite;
        }
        else
        {
            but.image.sprite = OnSprite;
        }   
    }
}
