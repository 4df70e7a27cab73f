using UnityEngine;

public class PlaySoundScript : MonoBehaviour
{

    [SerializeField] private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        AudioManagerScript.instance.playSound(clip);
    }

    /// <summary>
    /// On first activation, both OnEnable and Start play the clip. Later re-enables play it once.
    /// </summary>
    private void OnEnable()
    {
        AudioManagerScript.instance.playSound(clip);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
