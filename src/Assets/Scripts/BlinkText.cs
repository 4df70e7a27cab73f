/*
 * Makes a TextMeshPro label blink by switching its alpha between 0 and 1 every waitTime seconds.
 * It uses real time, so it keeps blinking while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BlinkText : MonoBehaviour
{
    public float waitTime = 0.5f;
    public TextMeshProUGUI text;

    // Start is called before the first frame update
    void Start()
    {
        StartBlink();
    }

    private IEnumerator Blink()
    {
        while (true)
        {

            // Only an alpha of exactly 0 turns the text opaque; 1 or any partial alpha such as 0.5
            // turns it transparent.
            switch(text.color.a.ToString())
            {
                case "0":
                    text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
                    yield return new WaitForSecondsRealtime(waitTime);
                    break;

                case "1":
                default:
                    text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
                    yield return new WaitForSecondsRealtime(waitTime);
                    break;
            }
        }
    }

    private void StartBlink()
    {
        // Stopping first leaves only one Blink coroutine running if this is called again.
        StopCoroutine("Blink");
        StartCoroutine("Blink");
    }

    private void StopBlinking()
    {
        StopCoroutine("Blink");
    }




}
