/*
 * Measures unpaused time since level load and reports when a set interval has passed. Elapsed time
 * is level time minus start minus the total paused span; resume adds the gap since pause to that
 * span, so it must follow pause. While paused, the getters return the last value computed.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	private bool isStarted;
	private bool isPaused;

	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	private float timeDelay;

	public void reset()
	{
		isStarted = false;

		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;

		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Start ()
	{
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}

	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume()
	{
		isPaused = false;
		paused_seconds = paused_seconds + ( Time.timeSinceLevelLoad - start_paused_seconds );
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}

	public void Increment(float t)
	{
		start += t;
		// A start later than now would make elapsed time negative, so the timer resets instead.
		if (start > Time.timeSinceLevelLoad) {
			reset ();
		}
	}

	public void Decrement(float t)
	{
		start -= t;
		if (start < 0) {
			reset();
		}
	}

	public int GetElapsedTime()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;

		return (int)seconds;
		}

		return (int)seconds;
	}
	
	public float GetElapsedSeconds()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}

		return (float)seconds;
	}

	/// <summary>
	/// Returns true once per timeDelay of elapsed time: with timeDelay 2, elapsed 2.3 returns true
	/// and moves startTime to 2.3, so the next true needs elapsed 4.3.
	/// </summary>
	public bool Toggle()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			} else {
				return false;
			}
		}

		return false;
	}
}
