/*
 * Prebuilds one hidden BonusText per child Bonus and fires it when that bonus triggers. Texts that
 * overlap in time stack on successive rows, and the row count resets once every firing text has
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusTextManager : MonoBehaviour 
{
	public GameObject Leaf;
	public GameObject TextPrefab;
	float _TextLevel = 0;
	int _Firing;
	
	Dictionary<Bonus, BonusText> Texts = new Dictionary<Bonus, BonusText>();
	
	public float TextOffsets = -1;
	
	void Start () 
	{
		Bonus[] blist = GetComponentsInChildren<Bonus>();
		foreach (var b in blist)
		{
			b.OnBonusTriggered += OnBonusTriggered;
			
			var instance = Instantiate(TextPrefab) as GameObject;
			instance.transform.parent = transform;
			instance.transform.localPosition = Vector3.zero;
			instance.GetComponent<BonusText>().Init(b);
			Texts[b] = instance.GetComponent<BonusText>();
			Texts[b].OnFire += OnFire;
			Texts[b].OnFinish += OnFinish;
			instance.SetActive(false);
		}
	}
	
	void OnBonusTriggered(Bonus bonus)
	{
		
		Texts[bonus].gameObject.SetActive(true);
		// The row is read before Fire raises OnFire, so the first text lands at y 0 and a second
		// one, with TextOffsets -1, lands at y -1. Each starts YOffset away on y and moves to its
		// row.
		var dest =  new Vector3(Texts[bonus].transform.localPosition.x,_TextLevel * TextOffsets,0);
		var src = dest + new Vector3(0,Texts[bonus].YOffset,0);
		Texts[bonus].Fire(src, dest);
		
	}
	
	void OnFire(BonusText text)
	{
		_Firing++;
		_TextLevel++;
	}
	
	void OnFinish(BonusText text)
	{
		_Firing--;
		// Clamped at zero so extra finishes cannot push the count negative.
		if (_Firing <= 0)
		{
			_Firing = 0;
			_TextLevel = 0;
		}
	}
	
	
}
