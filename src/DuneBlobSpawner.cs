using UnityEngine;

/// <summary>
/// Spawns pooled blobs on the dune surface at the spawner's x; a blob walks the dune until it is
/// recycled.
/// </summary>
public class DuneBlobSpawner:Spawner 
{
	public DuneMesh Dune;

	protected override void InitializePowerup (GameObject gObj)
	{
		Blob blob = gObj.GetComponent<Blob>();
		blob.OnRecycle+=OnRecycle;
		blob.SetDune(Dune);
	}

	protected override void SpawnPowerup (GameObject gObj)
	{
		float x=Mathf.Floor(_Transform.position.x);
		gObj.transform.position=new Vector3(x,Dune.SamplePosition(x),_Transform.position.z);
		gObj.GetComponent<Blob>().enabled=true;
		gObj.GetComponent<Blob>().Spawn();
	}
}
