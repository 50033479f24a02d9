/*
 * Places distance signs along the track, one per stored score, and labels each with its rank
 * ("1st", "2nd", ...); No1 marks the top score. Scores are kept sorted in ascending order, so the
 * rank of the next sign is _Scores.Count minus _SignCounter, the index of the next score to place.
 * A fixed pool of SignCount signs is reused. Update moves any sign that has scrolled past CamLeft
 * to the next score. EndRun adds the finished run and rebuilds the layout. Labels are kept at a
 * fixed offset from CamTopRight's height.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using StringLeakTest;

public class SignController : MonoBehaviour {

	public GameObject SignPrefab;
	public int SignCount = 10;
	
	private Vector3 _ResetPosition = new Vector3(-10,0,0);
	private List<GameObject> _Signs;
	
	public Game GameInstance;
	
	/// <summary>
	/// Scores are x positions in the signs' local space, with distance divided by 10.
	/// </summary>
	private List<float> _Scores = new List<float>(1024);
	private int _SignCounter = 0;
	public Transform CamLeft;
	private string _RankText { get { return _SB.ToString(); } }
	private StringBuilder _SB = new StringBuilder();
	public Transform CamTopRight;
	private List<tk2dTextMesh> _TextMesh = new List<tk2dTextMesh>();
	private int _NextSign = 0;
	public Transform Leaf;
	public Transform No1;
	private float _Offset = -2.0f;
	// Use this for initialization
	void Start () {
		// A missing record gives -100, so the first sign sits at x = -10.
		float distRecord = PlayerPrefs.GetInt("DistanceRecord", -100);
		
		_Scores.Add(distRecord/10.0f);
		
		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
		GameInstance.OnRunUpdate += OnRunUpdate;
		_Signs = new List<GameObject>(SignCount);
		
		// Capacity and maximum capacity are both 16, so each rank label must fit in 16 characters.
		_SB = new StringBuilder(16, 16);
		
		// _RankText reads the builder, so text written into _SB later shows up in _RankText.
		// Fills the buffer to its full 16 characters so the shared string starts at full length.
		_SB.Append('\0', 16);
		
		for(int i = 0; i < SignCount; i++ )
		{
			{
				var newSign = (GameObject)GameObject.Instantiate(SignPrefab);
				newSign.transform.parent = transform;
				_TextMesh.Add(newSign.GetComponentInChildren<tk2dTextMesh>());
				_Signs.Add(newSign);
			}
		}
		RestartPosition();
	}

	/// <summary>
	/// Appends the English ordinal suffix: 1 gets "st", 22 "nd", 103 "rd", 4 "th", and 11 to 13 and
	/// 111 get "th". Zero and negative numbers append nothing. The mod-100 check runs first, so 12
	/// gets "th" rather than "nd".
	/// </summary>
	public static void AddOrdinal(StringBuilder sb, int num) {
	    if( num <= 0 ) return;

	    switch( num % 100 ) {
	        case 11:
	        case 12:
	        case 13:
	            sb.Append("th");
	            return;
	    }

	    switch( num % 10 ) {
	        case 1:
	                sb.Append("st");
	                break;
	            case 2:
	                sb.Append("nd");
	                break;
	            case 3:
	                sb.Append("rd");
	                break;
	            default:
	                sb.Append("th");
	                break;
	    }
	}
	
	void Update () {
		
		for(int i = 0; i < _Signs.Count; i++)
		{
			var sign = _Signs[i];
			
			var pos = sign.transform.position;
			
			// Each sign takes at most one score per frame, and signs stop moving once every score
			// has been placed.
			if(pos.x < CamLeft.position.x && _SignCounter < _Scores.Count)
			{
				sign.transform.localPosition = new Vector3(_Scores[_SignCounter], 0, 0);
				
				 //Need to reset the stringbuilder _str
				_SB.Length = 0;
				_SB.Append('\0', 16);
				_SB.Length = 0;
				
				// Example: with 3 scores and _SignCounter 0 the label reads "3rd"; the sign at the
				// highest score reads "1st".
				_SB.Concat(_Scores.Count - _SignCounter);
				AddOrdinal(_SB, _Scores.Count - _SignCounter); 
				
				_TextMesh[i].text = _RankText;
				_TextMesh[i].Commit();
				
				var labelPos = _TextMesh[i].transform.position;
				_TextMesh[i].transform.position = new Vector3(labelPos.x, CamTopRight.transform.position.y + _Offset, labelPos.z);
				
				// Rank 1 is the largest score, which sorts last; the No1 marker sits 0.2 to the
				// right of its label.
				if(_Scores.Count - _SignCounter == 1)
				{
					No1.transform.position = _TextMesh[i].transform.position + new Vector3(.2f,0,0);
				}
				_SignCounter++;
			}
		}
	}
	
	void LateUpdate () {
		for(int i = 0; i < _Signs.Count; i++)
		{
			var sign = _Signs[i];
			
			var pos = sign.transform.position;
			
			// While any sign is past the right edge plus 0.3, its label and the No1 marker follow
			// the camera's top height, with No1 raised by 0.04.
			if(pos.x > CamTopRight.position.x + 0.3f)
			{
				var labelPos = _TextMesh[i].transform.position;
				_TextMesh[i].transform.position = new Vector3(labelPos.x, CamTopRight.transform.position.y + _Offset, labelPos.z);
				No1.transform.position = new Vector3(No1.transform.position.x, CamTopRight.transform.position.y + _Offset + 0.04f, No1.transform.position.z);
			}
		}
	}
	
	
	private void StartRun()
	{
		RestartPosition();
		_NextSign = 0;
		No1.transform.localPosition = new Vector3(-10,0,0);
		
		// Lays out scores from index 0 upward, one per sign, until either list runs out.
		for(int i = 0; i < _Scores.Count && i < _Signs.Count; i++)
		{
			var sign = _Signs[i];
			sign.transform.localPosition = new Vector3(_Scores[i], 0, 0);
			
			_SB.Length = 0;
			_SB.Append('\0', 16);
			_SB.Length = 0;
			
			_SB.Concat(_Scores.Count - _SignCounter);
			AddOrdinal(_SB, _Scores.Count - _SignCounter); 
			
			_TextMesh[i].text = _RankText;
			_TextMesh[i].Commit();
			
			var labelPos = _TextMesh[i].transform.position;
			_TextMesh[i].transform.position = new Vector3(labelPos.x, CamTopRight.transform.position.y + _Offset, labelPos.z);
			
			if(_Scores.Count - _SignCounter == 1)
			{
				No1.transform.position = _TextMesh[i].transform.position + new Vector3(.2f,0,0);
			}
			_SignCounter++;
		}
	}
	
	private void EndRun(Game.RunData runData)
	{
		// Adding the run's start x puts the new score in the signs' coordinates. Sorting moves the
		// largest score to the end, where it gets rank 1.
		_Scores.Add(runData.Distance / 10.0f + GameInstance.StartX);
		_Scores.Sort();
		RestartPosition();
		
		int startOffset = 0;
		// Scores at or left of CamLeft get no sign but still advance _SignCounter, so the placed
		// signs keep correct ranks. Example: scores [-10, 3, 8] with CamLeft at x 0 give
		// startOffset 1 and counter 1, so the first sign sits at 3 and reads "2nd".
		for(int i = 0; i < _Scores.Count; i++)
		{
			if(_Scores[i] > CamLeft.position.x)
			{
				startOffset = i;
				break;
			}
			_SignCounter++;
		}
		
		
		for(int i = 0; i + startOffset < _Scores.Count && i < _Signs.Count; i++)
		{
			var sign = _Signs[i];
			sign.transform.localPosition = new Vector3(_Scores[i + startOffset], 0, 0);
			
			_SB.Length = 0;
			_SB.Append('\0', 16);
			_SB.Length = 0;
			
			_SB.Concat(_Scores.Count - _SignCounter);
			AddOrdinal(_SB, _Scores.Count - _SignCounter); 
			
			_TextMesh[i].text = _RankText;
			_TextMesh[i].Commit();
			
			var labelPos = _TextMesh[i].transform.position;
			_TextMesh[i].transform.position = new Vector3(labelPos.x, CamTopRight.transform.position.y + _Offset, labelPos.z);
			
			if(_Scores.Count - _SignCounter == 1)
			{
				No1.transform.position = _TextMesh[i].transform.position + new Vector3(.2f,0,0);
			}
			_SignCounter++;
		}
	}
	
	private void OnRunUpdate(Game.RunData runData)
	{
		
	}
	
	/// <summary>
	/// Parks every sign at local (-10, 0, 0) and restarts the score index at 0.
	/// </summary>
	void RestartPosition()
	{
		_SignCounter = 0;
		for(int i = 0; i < _Signs.Count; i++ )
		{
			{
				var sign = _Signs[i];
				sign.transform.localPosition = _ResetPosition;
			}
		}
	}
}
