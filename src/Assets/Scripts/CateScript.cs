using UnityEngine;
using UnityEngine.InputSystem;

public class CateScript : MonoBehaviour
{
    public Rigidbody2D cateRigidbody; // Make Cate fall
    public float flapStrength; // set the change of gravity when giving input

    /// <summary>
    /// Leaving the band between these two heights counts as death, the same as a collision.
    /// </summary>
    public float deadZoneHighest = 5.6f; // how heigh Cate can move
    public float deadZoneLowest = -5.6f; // how low Cate can move

    private bool cateIsAlive = true; // To check if Cate is Dead

    public ScenceManagerScript scene; // scene manager for gameover

    private Sprite spriteElement;
    private SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray; // Sprite for animation

    [SerializeField] private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        //get the script ScenceManagerScript from Tag "Scene" for game over screen and other things
        scene = GameObject.FindGameObjectWithTag("Scene").GetComponent<ScenceManagerScript>();

        // set the starting sprite
        gameObject.GetComponent<SpriteRenderer>().sprite = spriteArray[0];
        
    }

    private void Awake()
    {
        // make Cate fall
        cateRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once dead this runs every frame, repeating the game over call, the input stop and the
        // sprite swap.
        if (!cateIsAlive || transform.position.y >= deadZoneHighest || transform.position.y <= deadZoneLowest)
        {
            cateIsDead();
        }
    }

    /// <summary>
    /// The input replaces the velocity rather than adding to it. For example, input (0,1) with
    /// flapStrength 5 sets velocity to (0,5).
    /// </summary>
    public void OnMove(InputValue value)
    {
        // collect input and modify the falling speed of Cate
        cateRigidbody.velocity = value.Get<Vector2>() * flapStrength;

        //audio on input
        AudioManagerScript.instance.playSound(clip);
        
        // change sprite when flap
        changeSprite();


    }

    /// <summary>
    /// Alternates between frames 0 and 1. spriteArray needs at least 3 entries, because index 2 is
    /// the dead sprite.
    /// </summary>
    public void changeSprite()
    {
        if(gameObject.GetComponent<SpriteRenderer>().sprite == spriteArray[0])
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = spriteArray[1];
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = spriteArray[0];
        }
    }

    /// <summary>
    /// Any collision kills. The death itself is handled in the next Update.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        cateIsAlive = false;  


    }

    private void cateIsDead()
    {
        // Cate is dead, tell that to the ScenceManagerScript script, so it can display game over screen
        scene.gameOver(true);

        // stop playerinput
        GetComponent<PlayerInput>().DeactivateInput();

        //change sprite
        gameObject.GetComponent<SpriteRenderer>().sprite = spriteArray[2];
    }
}
