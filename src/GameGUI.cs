using UnityEngine;

/// <summary>
/// The in-game overlay: the pause button at the top right.
/// </summary>
public class GameGUI
{
    public delegate void OnClickEvent();
    public event OnClickEvent MainMenu_Button_Pause_OnClick;

    public void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width - Utils.getX(70), Utils.getY(10), Utils.getX(60), Utils.getY(60)), "Pause"))
        {
            if (MainMenu_Button_Pause_OnClick != null)
            {
                MainMenu_Button_Pause_OnClick();
            }
        }
    }
}
