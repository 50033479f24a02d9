/*
 * Drives the run's music from the Game's lifecycle events and from each PowerReveal's start and
 * end events, all hooked up in Awake. During a run it crossfades from the forest track to the main
 * loop as distance grows. When a run ends it plays the death sting and restores the forest track
 * at full volume. A power reveal swaps the death sound for the reveal sound, and swaps back when
 * the reveal ends.
 */
using UnityEngine;

public class MainMusic : MonoBehaviour 
{
	private const float MainLoopVolumeMax = 0.25f;
    public AudioSource Loop;
    public AudioSource Forest;
    public AudioSource Death;
    public AudioSource PowerReveal;

    public Game GameInstance;

    private bool _StartedPlaying;

    public PowerReveal[] PowerReveals;

	void Awake () 
	{
		
		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
		GameInstance.OnRunUpdate += OnRunUpdate;
		GameInstance.Reset += Reset;

        for (int i = 0; i < PowerReveals.Length; i++)
        {
            PowerReveals[i].OnPowerRevealEnd += OnPowerRevealEnd;
            PowerReveals[i].OnPowerRevealStart += OnPowerRevealStart;
        }
	}
	
	void StartRun () 
	{

	}

	void OnRunUpdate(Game.RunData runData) 
	{
		
		// The blend is 0 up to distance 500 and reaches 1 at 1000. For example, at 750 the blend
		// is 0.5, so Forest plays at 0.5 and Loop at 0.5 × 0.25 = 0.125.
		float loopBlend = Mathf.Clamp01((runData.Distance - 500) / 500f);

		Forest.volume = 1 - loopBlend;
		Loop.volume = loopBlend * MainLoopVolumeMax;

        if(runData.Distance > 500 && !Loop.isPlaying)
        {
            // Loop starts just past 500, where its volume is still near zero, so it fades in
            // rather than cutting in.
            Loop.Play();
        }

        if(runData.Distance > 1000 && Forest.isPlaying)
        {
            // Past 1000 the forest volume is already 0, so stopping it is silent.
            Forest.Stop();
        }

	}
	
	void EndRun (Game.RunData runData) 
	{
		Loop.Stop();

		Death.Play();

        if(!Forest.isPlaying)
        {
            Forest.Play();
        }

        // Restores forest volume, which the crossfade may have left at 0 during the run.
        Forest.volume = 1;

	}
	
	void Reset () 
	{
		Death.Stop();
        if (!Forest.isPlaying)
        {
            Forest.Play();
        }

        // Loop was stopped in EndRun. Zeroing its volume means the next run's crossfade begins
        // silent.
        Loop.volume = 0;
	}

    private void OnPowerRevealStart()
    {
        PowerReveal.Play();
        Death.Stop();
    }

    private void OnPowerRevealEnd()
    {
        PowerReveal.Stop();
        Death.Play();
    }
}
