/// <summary>
/// The type of GamePlayScript's gameOverDialog field, which nothing uses; the end-of-level panel
/// is the GameOverDialogue scene object.
/// </summary>
public class GameOverDialog
{
}
