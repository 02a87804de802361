using UnityEngine;

/// <summary>
/// Scene "LoadGameplay": goes on to "Map" + Level.map when Level.loadGame is 1, else to "MainMenu".
/// </summary>
public class LoadGameplay : MonoBehaviour
{
    void Start()
    {
        // The pause menu's main-menu button leaves timeScale at 0.
        Time.timeScale = 1;
        if (Level.loadGame == 1)
        {
            Application.LoadLevel("Map" + Level.map);
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }
}
