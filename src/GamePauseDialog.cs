/// <summary>
/// The pause menu: Resume, Restart and Main Menu, one under another in the middle of the screen.
/// </summary>
public class GamePauseDialog : Dialog
{
    public event OnClickEvent Button_Resume_OnClick;
    public event OnClickEvent Button_Restart_OnClick;
    public event OnClickEvent Button_MainMenu_OnClick;

    public void OnGUI()
    {
        DrawButton(300, 130, 200, "Resume", Button_Resume_OnClick);
        DrawButton(300, 210, 200, "Restart", Button_Restart_OnClick);
        DrawButton(300, 290, 200, "Main Menu", Button_MainMenu_OnClick);
    }
}
