using UnityEngine;

/// <summary>
/// The main menu's script lives in the menu scene, outside this project; the game's buttons read
/// only its flag, which holds them while the menu shows a dialog.
/// </summary>
public class MainMenuSceneScript : MonoBehaviour
{
    public static bool disableButtons = false;
}
