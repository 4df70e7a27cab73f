using UnityEngine;

public class ObjectSpawnerScript : MonoBehaviour
{
    public GameObject objectName; // object that should be spawned
    /// <summary>
    /// Seconds between spawns. ScoreCollider lowers it as the score rises.
    /// </summary>
    public float spawnRate = 1;
    private float timer;
    public float heightOffset; // for randomizing height

    // Start is called before the first frame update
    void Start()
    {
        // Spawns immediately so the first object does not wait a full interval.
        spawnObject(); // spawn atleast 1
    }

    // Update is called once per frame
    void Update()
    {

        // spawn object when timer is done
        if (timer < spawnRate)
        {
            timer = timer + Time.deltaTime;

        }
        else
        {
            spawnObject();
            // Any time beyond spawnRate is dropped, so each gap is slightly longer than spawnRate.
            timer = 0;
        }
    }

    private void spawnObject()
    {
        // randomize objects position in a volume

        float highest = transform.position.y + heightOffset;
        // For example, a spawner at y=1 with heightOffset 2 gives a random y between -1 and 3.
        float lowest = transform.position.y - heightOffset;

        Instantiate(objectName, new Vector3(transform.position.x, Random.Range(lowest, highest), 0), transform.rotation);
    }


}
