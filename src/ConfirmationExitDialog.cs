/// <summary>
/// Asks before leaving for the main menu.
/// </summary>
public class ConfirmationExitDialog : Dialog
{
    public event OnClickEvent Exit_Button_Yes_OnClick;
    public event OnClickEvent Exit_Button_No_OnClick;

    public void OnGUI()
    {
        Ask("Exit to the main menu?", Exit_Button_Yes_OnClick, Exit_Button_No_OnClick);
    }
}
