using UnityEngine;
using System.Collections;

public class Lightning : MonoBehaviour {

	public GameObject StartPosition;
	public GameObject EndPosition;
	
	private Mesh _Mesh;
	private Vector3[] _Vertices;
	private int[] _Indices;
	private Vector2[] _UV;

	public GameObject CameraInstance;
	public AnimationCurve BlendCurve;
	public AnimationCurve AlphaBlendCurve;
	
	public float Resolution = 0.1f;
	public float Width = 0.01f;
	
	private Transform _FollowTransform;
	
	public float MaxPerpDistance = 0.5f;
	
	private Vector3 _EndPos = Vector3.zero;

	private ParticleSystem _StartParticles;
	private ParticleSystem _EndParticles;

	public float RollMagnitude = 1.0f;
	
	private System.Action<float> LightningUpdate;

	private Transform _StartTransform;
	private Transform _EndTransform;

	private Transform _CameraTransform;

	private bool _Visible;


	private Material _Material;
	
	void Awake () 
	{
		LightningUpdate = OnLightningUpdate;
                	
		_StartParticles = StartPosition.GetComponent<ParticleSystem>();
		_EndParticles = EndPosition.GetComponent<ParticleSystem>();
		
		_Mesh = new Mesh();
		_Mesh.MarkDynamic();
		
		GetComponent<MeshFilter>().mesh = _Mesh;
		
		_StartParticles.Simulate(1.0f);
		_EndParticles.Simulate(1.0f);

		if (CameraInstance==null && Camera.main!=null)
		{
			CameraInstance = Camera.main.gameObject;
		}
		_StartTransform = StartPosition.transform;
		_EndTransform = EndPosition.transform;
		if (CameraInstance!=null)
		{
			_CameraTransform = CameraInstance.transform;
		}
		_Material = GetComponent<Renderer>().material;
	}

	void OnBecameVisible()
	{
		_Visible=true;
	}

	void OnBecameInvisible()
	{
		_Visible=false;
	}
	
	[ContextMenu("Fire")]
	public void Fire (Vector3 end, Transform t)
	{
		_FollowTransform=t;
		_EndPos = end;
		_EndTransform.position = end;
		_StartParticles.Play(false);
		_EndParticles.Play(false);

		UpdateVertices();

		if (GlobalGameObject.GGO<FastUpdate>.Exists())
			InterpolationHelper.StartInterpolationFast(this,0.45f,LightningUpdate);
	}
	
	public void FireStatic(Vector3 end,Transform t)
	{
		_FollowTransform=t;
		_EndPos = end;
		_EndTransform.position = end;
		UpdateVertices();
		_StartParticles.Play(false);
		_EndParticles.Play(false);
	}
		
	private void OnLightningUpdate (float t)
	{
		if (this==null || !_Visible || gameObject==null)
			return;
		
		UpdateVertices();
		_Material.SetFloat("_Alpha",AlphaBlendCurve.Evaluate(t));
	}


	private void UpdateVertices ()
	{
		if (!_Visible)
			return;
		if (_FollowTransform!=null)
		{
			_EndTransform.position=_FollowTransform.transform.position;
		}
		else
		{
			_EndTransform.position=_EndPos;
		}

		Vector3 _v0 = _StartTransform.localPosition;
		Vector3 _v1 = _EndTransform.localPosition;
		
		Vector3 _vl = _v1-_v0;	
		
		float _dist = _vl.magnitude;
		
		_vl.Normalize();
		
		int _Resolution = (int)(_dist/Resolution);
		
		int _UVLength = _Resolution*2;
		int _IndicesLengthS = Mathf.Max(_Resolution-1,0)*2;
		int _IndicesLength = _IndicesLengthS*3;
		
		if (_UV==null || _UV.Length<_UVLength)
			_UV=new Vector2[_UVLength];
		if (_Indices==null || _Indices.Length < _IndicesLength)
			_Indices = new int[_IndicesLength];
		if (_Vertices==null || _Vertices.Length<_UVLength)
			_Vertices = new Vector3[_UVLength];
		
		Vector3 _fw = Vector3.Cross(_vl,_CameraTransform.forward);
		
		_fw.Normalize();
		
		float curroll = 0.0f;
		
		for (int i=0;i<_Resolution;i++)
		{
			float ir = (float)i/(float)_Resolution;
			float blend = BlendCurve.Evaluate(ir);
			if (UnityEngine.Random.value<0.5f)
			{
				curroll-=RollMagnitude*(1.0f-ir);
			}
			else
			{
				curroll+=RollMagnitude*(1.0f-ir);
			}
			
			Vector3 _lp0 = Vector3.Lerp(_v0,_v1,ir);
			
			Vector3 _rp = _lp0 + _fw*curroll*blend;
			
			Vector3 _vp1 = _rp + _fw*Width;
			Vector3 _vp2 = _rp - _fw*Width;
			
			_Vertices[i*2]=_vp1;
			_Vertices[i*2+1]=_vp2;
			
			_UV[i*2] = new Vector2(i,0.0f);
			_UV[i*2+1] = new Vector2(i,1.0f);
		}
		
		for (int i=0;i<_Resolution-1;i++)
		{
			_Indices[i*6]=i*2;
			_Indices[i*6+1]=i*2+1;
			_Indices[i*6+2]=i*2+2;
			_Indices[i*6+3]=i*2+1;
			_Indices[i*6+4]=i*2+3;
			_Indices[i*6+5]=i*2+2;
		}

		try
		{
			for (int i=(_Resolution-1)*6;i<_Indices.Length && i >=0 ;i++)
			{
				_Indices[i]=0;
			}
		}
		catch
		{
			Debug.Log ("Error at "+_Resolution);
		}
		
		_Mesh.vertices=_Vertices;
		_Mesh.triangles = _Indices;
		
		_Mesh.uv = _UV;
		
		_Mesh.SetIndices(_Indices,MeshTopology.Triangles,0);
		
		_Mesh.RecalculateBounds();
	}
	
	IEnumerator _Fire ()
	{
		UpdateVertices();
		
		yield return InterpolationHelper.StartInterpolation(this,0.45f,OnLightningUpdate);
		yield return 0;
	}
}
