using UnityEngine;

/// <summary>
/// The scene's one sound player, with the click's clip and the AudioSource beside it.
/// </summary>
public class Audio : MonoBehaviour
{
    public AudioClip ClickClip;

    private static Audio _instance;

    private void Awake()
    {
        _instance = this;
    }

    public static void Click(bool flag)
    {
        _instance.GetComponent<AudioSource>().PlayOneShot(_instance.ClickClip);
    }
}
