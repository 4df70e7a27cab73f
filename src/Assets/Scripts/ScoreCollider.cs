using UnityEngine;

public class ScoreCollider : MonoBehaviour
{
    public ScoreScript scoreScript;
    public ObjectSpawnerScript objectSpawner;
    public CateScript cateScript;
    public ObjectScript objectScript;

    /// <summary>
    /// Limits for the difficulty ramp: spawn interval floor and top movement speed.
    /// </summary>
    private float minSpawnRate = 1f;
    private float maxSpeed = 8.5f;

    public float scoreSpeed; // how often should something increase with the score drivven gameplay
    public float speedIncrease; // how much should the speed increase
    public float spawnDecrease; // how much should spawn rate decrease
    public float animationIncrease; // how much should the animating ground increase
    public float gravityIncrease; // how much should the gravity increase
    public float flapIncrease; // how much should the force of flapping increase

    void Awake()
    {
        // get the script ScoreScript by its tag "Score"
        scoreScript = GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreScript>();
        // get the script ObjectSpawnerScript by its tag "Spawn"
        objectSpawner = GameObject.FindGameObjectWithTag("Spawn").GetComponent<ObjectSpawnerScript>();
        // get the script CateScript by its tag "Player"
        cateScript = GameObject.FindGameObjectWithTag("Player").GetComponent<CateScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Every trigger entry scores a point, whatever collider enters.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // if the collider is hit by something containing collider2D component, add value to the score variable from the  object running the ScoreScript script.
        scoreScript.addScore(1);

        // While spawnRate is above 1, gravity and flap stay unchanged. After that, spawnRate drops
        // 0.03 per step and gravity and flap rise too, until moveSpeed reaches 8.5.
        if (objectSpawner.spawnRate > minSpawnRate)
        {
            increaseSpeed(speedIncrease, spawnDecrease, animationIncrease, 0, 0);
        }
        else if (ObjectScript.moveSpeed < maxSpeed)
        {
            increaseSpeed(speedIncrease, .03f, animationIncrease, gravityIncrease, flapIncrease);
        }
    }

    /// <summary>
    /// Steps only when the score is a positive multiple of scoreSpeed. For example, scoreSpeed 5
    /// steps at 5, 10, 15.
    /// </summary>
    public void increaseSpeed(float speed, float spawn, float animation, float gravity, float flap)
    {
        // if the score is divisible by scoreSpeed, increase difficulty

        if(ScoreScript.playerScore % scoreSpeed == 0f && ScoreScript.playerScore > 0)
        {
            // changes the variables 
            ObjectScript.moveSpeed += speed;
            // The check happens before this step, so spawnRate can end up below minSpawnRate by up
            // to one decrease.
            objectSpawner.spawnRate -= spawn;
            Parallax.animationSpeed += animation;
            // Changes to the Cate persist until the scene reloads.
            cateScript.cateRigidbody.gravityScale += gravity;
            cateScript.flapStrength += flap;
            Debug.Log("Increased speed");
        }
    }
}
