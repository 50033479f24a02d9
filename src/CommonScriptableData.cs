using UnityEngine;

// Base for all the scriptable objects holding data
public class CommonScriptableData<T> : ScriptableObject where T : CommonStoreData
{
	public T[] Data;
}
