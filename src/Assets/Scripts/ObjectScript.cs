using UnityEngine;

public class ObjectScript : MonoBehaviour
{
    public float destroyZone;
    /// <summary>
    /// Static, so every moving object shares one speed. ScoreCollider raises it and scene changes
    /// reset it to 2.
    /// </summary>
    public static float moveSpeed = 2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // objects move left
        transform.position = transform.position + Vector3.left * moveSpeed * Time.deltaTime;

        // destroy object if object is outside of the screen
        if (transform.position.x < destroyZone)
        {
            // destroyZone is an x position. Objects that have moved left past it are removed.
            destroyObject();
        }
    }

    private void destroyObject() // destroy the object running this script
    {
        Destroy(gameObject);
    }
}
