/*
 * Draws a lightning bolt as a camera-facing ribbon mesh between StartPosition and EndPosition.
 * Each rebuild walks evenly spaced points along the line and pushes each one sideways by a random
 * amount that shrinks toward the end and is shaped by BlendCurve. Two vertices per point form
 * quads. Fire rebuilds the bolt repeatedly for 0.45 s through InterpolationHelper while the
 * material's _Alpha follows AlphaBlendCurve. FireStatic builds the bolt once. Rebuilds only happen
 * while the renderer is visible, and the buffers are reused and grow as needed.
 */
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
		// The delegate is cached once so that every Fire passes the same instance to the
		// interpolation helper.
		LightningUpdate = OnLightningUpdate;
                	
		_StartParticles = StartPosition.GetComponent<ParticleSystem>();
		_EndParticles = EndPosition.GetComponent<ParticleSystem>();
		
		_Mesh = new Mesh();
		_Mesh.MarkDynamic();
		
		GetComponent<MeshFilter>().mesh = _Mesh;
		
		// Simulating one second up front has the particle systems already running when they first
		// play.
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
		// Renderer.material gives this renderer its own material instance, so setting _Alpha does
		// not change other bolts.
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
	public void Fire (Vector3 end, Transform follow)
	{
		_FollowTransform=follow;
		_EndPos = end;
		_EndTransform.position = end;
		_StartParticles.Play(false);
		_EndParticles.Play(false);

		UpdateVertices();

		if (GlobalGameObject.GGO<FastUpdate>.Exists())
			InterpolationHelper.StartInterpolationFast(this,0.45f,LightningUpdate);
	}
	
	public void FireStatic(Vector3 end,Transform follow)
	{
		_FollowTransform=follow;
		_EndPos = end;
		_EndTransform.position = end;
		UpdateVertices();
		_StartParticles.Play(false);
		_EndParticles.Play(false);
	}
		
	private void OnLightningUpdate (float t)
	{
		// The Unity null check catches a destroyed component whose callback is still being driven
		// by the interpolation.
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

		// Local positions are mixed here, so both endpoints must share a parent for the line to be
		// correct.
		Vector3 start = _StartTransform.localPosition;
		Vector3 end = _EndTransform.localPosition;
		
		Vector3 direction = end-start;	
		
		float length = direction.magnitude;
		
		direction.Normalize();
		
		// For example, a length of 2 with a Resolution of 0.1 gives 20 points, 40 vertices, 38
		// triangles and 114 indices.
		int pointCount = (int)(length/Resolution);
		
		int vertexCount = pointCount*2;
		int triangleCount = Mathf.Max(pointCount-1,0)*2;
		int indexCount = triangleCount*3;
		
		// The arrays only ever grow, so after a longer bolt they hold unused entries past the
		// current counts.
		if (_UV==null || _UV.Length<vertexCount)
			_UV=new Vector2[vertexCount];
		if (_Indices==null || _Indices.Length < indexCount)
			_Indices = new int[indexCount];
		if (_Vertices==null || _Vertices.Length<vertexCount)
			_Vertices = new Vector3[vertexCount];
		
		// The side vector is perpendicular to both the bolt and the camera's view, so the ribbon
		// lies flat toward the camera.
		Vector3 side = Vector3.Cross(direction,_CameraTransform.forward);
		
		side.Normalize();
		
		float curroll = 0.0f;
		
		for (int i=0;i<pointCount;i++)
		{
			float fraction = (float)i/pointCount;
			float blend = BlendCurve.Evaluate(fraction);
			if (UnityEngine.Random.value<0.5f)
			{
				// The random-walk step is RollMagnitude at the start and shrinks toward 0 at the
				// far end, which keeps the bolt pinned near its target.
				curroll-=RollMagnitude*(1.0f-fraction);
			}
			else
			{
				curroll+=RollMagnitude*(1.0f-fraction);
			}
			
			Vector3 linePoint = Vector3.Lerp(start,end,fraction);
			
			Vector3 rolledPoint = linePoint + side*curroll*blend;
			
			Vector3 edge0 = rolledPoint + side*Width;
			Vector3 edge1 = rolledPoint - side*Width;
			
			_Vertices[i*2]=edge0;
			_Vertices[i*2+1]=edge1;
			
			// U is the point index, so texture coordinates advance by 1 per segment along the
			// bolt.
			_UV[i*2] = new Vector2(i,0.0f);
			_UV[i*2+1] = new Vector2(i,1.0f);
		}
		
		for (int i=0;i<pointCount-1;i++)
		{
			// Each segment makes two triangles from its four vertices: (0,1,2) and (1,3,2)
			// relative to i·2.
			_Indices[i*6]=i*2;
			_Indices[i*6+1]=i*2+1;
			_Indices[i*6+2]=i*2+2;
			_Indices[i*6+3]=i*2+1;
			_Indices[i*6+4]=i*2+3;
			_Indices[i*6+5]=i*2+2;
		}

		try
		{
			// Leftover indices from a longer earlier bolt are set to 0, which makes them
			// degenerate triangles; with zero points the loop starts at -6 and ends at once.
			for (int i=(pointCount-1)*6;i<_Indices.Length && i >=0 ;i++)
			{
				_Indices[i]=0;
			}
		}
		catch
		{
			Debug.Log ("Error at "+pointCount);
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
