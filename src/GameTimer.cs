using UnityEngine;

/// <summary>
/// The level clock: a Timer that counts from StartTime and, once the count reaches the duration
/// given to it (paused time not counted), reports the time-up to the game play script once.
/// </summary>
public class GameTimer : Timer
{
    private bool isCounting = false;

    public void StartTime()
    {
        Start();
        isCounting = true;
    }

    public void Pause()
    {
        pause();
    }

    public void Resume()
    {
        resume();
    }

    void Update()
    {
        // Toggle is first true when the count reaches the duration set by SetTimeDuration.
        if (isCounting && !GamePlayScript.isGameOver && Toggle())
        {
            isCounting = false;
            GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 3);
        }
    }
}
