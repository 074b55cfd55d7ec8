using UnityEngine;

/// <summary>
/// What the game play dialogs share: whether they are shown, and their buttons, laid out on the
/// 800 x 480 screen and scaled to the real one.
/// </summary>
public class Dialog
{
    public delegate void OnClickEvent();

    public bool isShown = false;

    public void Show()
    {
        isShown = true;
    }

    public void Hide()
    {
        isShown = false;
    }

    /// <summary>
    /// Draws a button and raises its event when it is clicked.
    /// </summary>
    protected static void DrawButton(float x, float y, float width, string text, OnClickEvent onClick)
    {
        if (GUI.Button(new Rect(Utils.getX(x), Utils.getY(y), Utils.getX(width), Utils.getY(50)), text) && onClick != null)
        {
            onClick();
        }
    }

    /// <summary>
    /// Asks a question with Yes and No to either side of the pause menu's column, so that the
    /// click that opened the question cannot also answer it.
    /// </summary>
    protected static void Ask(string question, OnClickEvent yes, OnClickEvent no)
    {
        GUI.Label(new Rect(Utils.getX(250), Utils.getY(150), Utils.getX(300), Utils.getY(50)), question);
        DrawButton(160, 250, 120, "Yes", yes);
        DrawButton(520, 250, 120, "No", no);
    }
}
