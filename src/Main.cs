/*
 * Loads the MainMenu level by name, whatever flag is passed.
 */
using UnityEngine;

public static class Main
{
    public static void LoadMainMenu(bool flag)
    {
        Application.LoadLevel("MainMenu");
    }
}
