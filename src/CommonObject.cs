using UnityEngine;

/// <summary>
/// The scene's one holder of shared assets. Its textures are set before the first Debris awakes.
/// </summary>
public class CommonObject : MonoBehaviour
{
    public Texture BlueShattersTexture;
    public Texture RedShattersTexture;
    public Texture GreenShattersTexture;

    public static CommonObject Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
