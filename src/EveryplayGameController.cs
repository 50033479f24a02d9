/*
 * Links Everyplay recording to the run lifecycle: recording starts with each run. One thumbnail is
 * captured, either once distance passes 100 or, failing that, when the run ends. The distance is
 * attached as score metadata. The thumbnail texture is static, so it is created once and shared
 * with EveryplayThumbnail.
 */
using UnityEngine;

public class EveryplayGameController : MonoBehaviour {

	public Game GameInstance;

	public static Texture2D ThumbnailTexture;
	private bool _ScreenShotTaken;

	// Use this for initialization
	void Start () 
	{
		if (ThumbnailTexture==null)
			ThumbnailTexture = new Texture2D(512,512,TextureFormat.ARGB32,false);
		Everyplay.SetThumbnailTargetTexture(ThumbnailTexture);

		GameInstance.StartRun+=StartRun;
		GameInstance.EndRun+=EndRun;
		GameInstance.OnRunUpdate+=OnRunUpdate;
	}

	void StartRun ()
	{
		Everyplay.StartRecording();
	}

	void EndRun (Game.RunData runData)
	{
		if (!_ScreenShotTaken)
			Everyplay.TakeThumbnail();
		// The flag is cleared here so that the next run can take its own mid-run thumbnail.
		_ScreenShotTaken=false;

		Everyplay.SetMetadata ("score",runData.Distance);
	}

	void OnRunUpdate (Game.RunData runData)
	{
		if (runData.Distance>100 && !_ScreenShotTaken)
		{
			_ScreenShotTaken=true;
			Everyplay.TakeThumbnail();
		}
	}

}
