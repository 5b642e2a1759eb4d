/*
 * Plays alternating left and right footstep clips while the player runs. One endless coroutine,
 * started in Start, plays a random clip on the left source, waits stepTime, plays one on the
 * right, waits again and repeats. When running is false it stops both sources and checks again
 * every frame. Jump and death events clear running, landing and level-loaded events set it, pause
 * events pause or resume both sources, and a level-reload event stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerSoundsSteps : MonoBehaviour 
{
	public AudioClip[] steps;
	public float stepTime = 0.3f;
	public Vector2 pitchValue = new Vector2(0.9f, 1.1f);

	public AudioSource leftFoot;
	public AudioSource rightFoot;
	bool running = true;
	/// <summary>
	/// Cached in Start so the step loop reuses one WaitForSeconds; changing stepTime after Start
	/// has no effect.
	/// </summary>
	WaitForSeconds _waitForSecond;
	public WaitForSeconds WaitForSecond { get { return _waitForSecond; } }

	void OnEnable ()
	{
		EventManager.onPlayerJump += NotRunning;
		EventManager.onPlayerLanding += Running;
		EventManager.onLevelReload += StopSounds;
		EventManager.onPlayerDeath += NotRunning;
		EventManager.onLevelIsLoaded += OnGameStarted;
		EventManager.onPauseGame += OnPause;
	}
	void OnDisable ()
	{
		EventManager.onPlayerJump -= NotRunning;
		EventManager.onPlayerLanding -= Running;
		EventManager.onLevelReload -= StopSounds;
		EventManager.onPlayerDeath -= NotRunning;
		EventManager.onLevelIsLoaded -= OnGameStarted;
		EventManager.onPauseGame -= OnPause;
		StopAllCoroutines();
	}
	void Start () 
	{
		_waitForSecond = new WaitForSeconds (stepTime);
		StartCoroutine (PlayStepsSounds_Coroutine());
	}

	/// <summary>
	/// The two overloads let one flag-clearing handler fit both the jump event's bool signature and
	/// the death event's int signature.
	/// </summary>
	void NotRunning (bool repeated)
	{
		running = false;
	}
	void NotRunning (int number)
	{
		running = false;
	}
	void Running ()
	{
		running = true;
	}
	void OnPause(bool pause)
    {
        if (pause)
        {
            if (rightFoot.isPlaying)
            {
                rightFoot.Pause();
            }
            if (leftFoot.isPlaying)
            {
                leftFoot.Pause();
            }
        }
        else
        {
            if (!rightFoot.isPlaying)
            {
                rightFoot.UnPause();
            }
            if (!leftFoot.isPlaying)
            {
                leftFoot.UnPause();
            }
        }
    }
    IEnumerator PlayStepsSounds_Coroutine ()
	{
		while (true)
		{
			// Random sound index
			int leftClipIndex = Random.Range (0, steps.Length);
			// The int overload excludes the upper bound, giving 0 to steps.Length - 1, so steps
			// must hold at least one clip.
			int rightClipIndex = Random.Range (0, steps.Length);
			if (running)
			{
				PlayRandomPitch (leftFoot, steps [leftClipIndex]);
				// running is checked only between full left-right pairs, so a jump in the middle
				// of a pair still lets the right step play.
				yield return WaitForSecond; 
				PlayRandomPitch (rightFoot, steps [rightClipIndex]);
				yield return WaitForSecond;
			} 
			else
			{
				if (leftFoot.isPlaying)
				{
					leftFoot.Stop ();
				}
				if (rightFoot.isPlaying)
				{
					rightFoot.Stop ();
				}
				yield return null;
			}
		}
	}
	void PlayRandomPitch (AudioSource source, AudioClip clip)
	{
		float pitch = Random.Range (pitchValue.x, pitchValue.y);
		source.pitch = pitch;
		source.clip = clip;
		source.Play ();
	}
    void StopSounds (bool b)
    {
        // Stops the step loop for the rest of this object's life, since only Start starts it.
        StopAllCoroutines();
    }
    void OnGameStarted ()
    {
        running = true;
    }
}
