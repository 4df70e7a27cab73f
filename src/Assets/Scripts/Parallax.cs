using TMPro;
using UnityEngine;

public class Parallax : MonoBehaviour
{

    private MeshRenderer meshRenderer;
    /// <summary>
    /// Texture units scrolled per second. Static and shared, and reset to .01 on scene changes.
    /// </summary>
    public static float animationSpeed = .01f;

    void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

        // set texture offset to make it look like the texture is moving (progess bar)
        meshRenderer.material.mainTextureOffset += new Vector2(animationSpeed * Time.deltaTime, 0f);
    }
}
