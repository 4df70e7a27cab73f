/*
 * Closes the running application when exitGame is called.
 */
using UnityEngine;

public class QuitGameScript : MonoBehaviour
{
    public void exitGame()
    {
        Application.Quit();
    }
}
