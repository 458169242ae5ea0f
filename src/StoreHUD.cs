using System;
using UnityEngine;

/// <summary>
/// The scene's one store HUD. While Active it draws its "Back" button, which raises Back.
/// </summary>
public class StoreHUD : MonoBehaviour
{
    public bool Active;

    public static StoreHUD Instance { get; private set; }

    public event Action Back;

    private void Awake()
    {
        Instance = this;
    }

    private void OnGUI()
    {
        if (!Active)
        {
            return;
        }

        if (GUI.Button(new Rect(10, 10, 100, 50), "Back") && Back != null)
        {
            Back();
        }
    }
}
