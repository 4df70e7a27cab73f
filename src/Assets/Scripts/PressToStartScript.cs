using UnityEngine;
using UnityEngine.InputSystem;

public class PressToStartScript : MonoBehaviour
{
    public GameObject pressToStartText;

    // Start is called before the first frame update
    void Start()
    {
        // Freezes the scene until the first move input arrives.
        Time.timeScale = 0f; // set game to paused
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs on every move input. After the first, it only repeats the same settings.
    /// </summary>
    public void OnMove(InputValue value) // makes the game start on press
    {
        Time.timeScale = 1f;
        pressToStartText.SetActive(false);
    }
}
