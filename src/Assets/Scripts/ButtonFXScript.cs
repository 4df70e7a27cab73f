/*
 * Plays hover and click clips through the shared effect source, so effect muting applies.
 */
using UnityEngine;

public class ButtonFXScript : MonoBehaviour
{

    [SerializeField] private AudioClip hover, click;

    public void hoverSound()
    {
        AudioManagerScript.instance.playSound(hover);
    }

    public void clickSound()
    {
        AudioManagerScript.instance.playSound(click);
    }
}
