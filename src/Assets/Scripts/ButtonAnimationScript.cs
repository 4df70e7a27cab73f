using UnityEngine;

public class ButtonAnimationScript : MonoBehaviour
{
    //Animation for the pop up on menu and lose
    
    public void upAnimation()
    {
        // Moves up 2 world units. downAnimation undoes it, so calls must come in pairs or the
        // button drifts.
        transform.position = transform.position + new Vector3(0, 2, 0);
    }

    public void downAnimation()
    {
        transform.position = transform.position + new Vector3(0, -2, 0);
    }
}
