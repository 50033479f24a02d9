/*
 * Generates a procedural dune surface and renders the visible slice of it as a dynamic strip mesh.
 * The height at any x comes from SamplePosition, which combines a repeating segment curve, an
 * absolute sine and a scale curve, shifted by random phases chosen when a run starts. Each time
 * the following camera reports a new position, the mesh is rebuilt across the camera's view and a
 * collider sphere is placed under the leaf so its top touches the surface. Other components read
 * the same heights through SamplePosition and DYDX.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DuneMesh : MonoBehaviour {

    // Changes the result of the sample per worldspace pixel (scale)
    const float SampledResolution = 0.1f;
    
    /// <summary>
    /// The baseline that every sampled height is offset from, and the starting value of every
    /// cached sample.
    /// </summary>
    private const float _Bottom = -2.0f;

    // Keep track of drawables to avoid creating new objects
    Mesh _Mesh;

    public AnimationCurve segmentCurve;
    public AnimationCurve ScaleCurve;

    Color[] _Colors;
    Vector3[] _Vertices;
    Vector2[] _UVs;
    int[] _Quads;

    public float Resolution = 0.1f;
    public float UVPerWorldUnit = 1;
    private float _SphereRadius = 1;
    
    GameObject _Camera;
    public GameObject Collider;

    GameObject _Leaf;

    Game _GameInstance;

    /// <summary>
    /// Heights at x = i * SampledResolution, filled in over time by _SampleOverTime.
    /// </summary>
    List<float> _Samples = new List<float>();

    private float _RandomOffset;
    private float _RandomOffset2;

    public float Bottom
    {
        get { return _Bottom; }
    }

    public Color DuneColor {get; set;}

	void Awake () {
        // 20000 samples; at SampledResolution 0.1 they cover x from 0 to 1999.9.
        int numSamples = Mathf.FloorToInt(20 * 1000.0f);        
        _Samples.Capacity = numSamples;

        for (int i = 0; i < numSamples; i++)
        {
            _Samples.Add(_Bottom);
        }

        if(GlobalGameObject.GGO<Game>.Exists())
        {
            _GameInstance = GlobalGameObject.GGO<Game>.Instance;
            _GameInstance.StartRun += StartRun;
        }

        _Leaf = Leaf.Instance.gameObject;

        _Mesh = new Mesh();
        _Mesh.MarkDynamic();
        GetComponent<MeshFilter>().mesh = _Mesh;

        // Draws an initial mesh straight away, before any camera movement event arrives.
        Redraw();

        if (Camera.main != null)
        {
            _Camera = Camera.main.gameObject;
        }
        if (_Camera != null)
        {
            _Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition += OnUpdatePosition;
        }

        // The radius is cached so OnUpdatePosition can sink the sphere by exactly that amount.
        _SphereRadius = Collider.GetComponent<CircleCollider2D>().radius;
	}

    void StartRun()
    {
        StartCoroutine(_SampleOverTime());
    }

    IEnumerator _SampleOverTime()
    {
        // New phases give each run different terrain: a sine phase in [0, 2π] and a horizontal
        // shift of up to 50 units into the segment curve.
        _RandomOffset = UnityEngine.Random.value * Mathf.PI * 2;
        _RandomOffset2 = (UnityEngine.Random.value) * 50;

        int counter = 0;
        for (int i = 0; i < _Samples.Count; i++)
        {
            _Samples[i] = SamplePosition(i * SampledResolution);
            counter++;

            // After every 101 samples the coroutine waits for the next fixed update, which spreads
            // the 20000 evaluations over about 198 steps.
            if(counter > 100)
            {
                counter = 0;
                yield return new WaitForFixedUpdate();                
            }
        }
    }

    void OnDestroy()
    {
        if (_Camera != null)
        {
            _Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition -= OnUpdatePosition;
        }

        if(_GameInstance != null)
        {
            _GameInstance.StartRun -= StartRun;
        }
    }

    public float SamplePosition(float x)
    {
        // The segment curve repeats every 50 units. For example, x=25 with _RandomOffset2=0 gives
        // scale 0.5 and segment 0.5. For negative x plus offset, the C# remainder is negative.
        float scale = (x + _RandomOffset2) / 50;
        float segment = scale % 1;

        float segmentY = segmentCurve.Evaluate(segment);

        float randomY = Mathf.Sin(x / 50 + _RandomOffset);
        // With the absolute value, this term lies in [0, 1] before scaling and never lowers the
        // surface.
        if(randomY < 0)
        {
            randomY = -randomY;
        }

        float positionY = segmentY + randomY;

        // ScaleCurve is evaluated at world x, so it shapes the height envelope along the whole
        // course rather than within each segment.
        float scaleY = ScaleCurve.Evaluate(x);
        
        positionY *= scaleY;

        return positionY + _Bottom;
    }

    public float SamplePositionFast(float x)
    {
        return SamplePosition(x);
    }

    public float DYDX(float x)
    {
        // Central difference over ±0.01: slope = (f(x+0.01) - f(x-0.01)) / 0.02.
        float x1 = x - 0.01f;
        float x2 = x + 0.01f;

        float y1 = SamplePosition(x1);
        float y2 = SamplePosition(x2);

        return (y2 - y1) / (x2 - x1);
    }

    void OnUpdatePosition()
    {
        Redraw();
        
        if (_Leaf != null)
        {
            Vector3 pos = _Leaf.transform.position;

            // The sphere's centre is one radius below the surface, so its top is level with the
            // dune at the leaf's x.
            Collider.transform.position = new Vector3(pos.x, SamplePosition(pos.x) - _SphereRadius, pos.z);
        }
    }

    void Redraw()
    {
        Vector3 start = Camera.main.ViewportToWorldPoint(new Vector3(0, 0));
        Vector3 end = Camera.main.ViewportToWorldPoint(new Vector3(1, 0));

        Vector3 left = new Vector3(start.x, start.y, start.z);
        Vector3 right = new Vector3(end.x, start.y, start.z); 

        float totalWidth = right.x - left.x;
        // The strip spans the bottom edge of the main camera's view, one column every Resolution
        // units. For example, a 20-unit view at 0.1 gives 200 columns, 400 vertices and 199 quads.
        int count = (int)(totalWidth / Resolution);

        int sizeof_vert = 2;

        int numVertices = count * sizeof_vert;
        int numTriangles = count - 1;

        // Buffers are reallocated only when the column count changes; otherwise they are reused on
        // every redraw.
        if (_Vertices == null || _Vertices.Length != numVertices)
        {
            _Vertices = new Vector3[numVertices];
        }

        if (_UVs == null || _UVs.Length != numVertices)
        {
            _UVs = new Vector2[numVertices];
        }

        if(_Colors == null || _Colors.Length != numVertices)
        {
            _Colors = new Color[numVertices];
        }
		
		int numQuadTriangleIndexes = 6;
        if (_Quads == null || _Quads.Length != (numTriangles * numQuadTriangleIndexes))
        {
            _Quads = new int[numTriangles * numQuadTriangleIndexes];
        }

        float maxLenSection = right.x - left.x;
        for(int i = 0; i < count; i ++)
        {
            // Columns are spread evenly, so the first lands on the left edge and the last on the
            // right edge.
            float offsetRatio = i / (float)(count - 1);
            Vector3 newStart = new Vector3(left.x + maxLenSection * offsetRatio, left.y, left.z);
            newStart.z = 0;

			float positionY = SamplePosition(newStart.x);
            // Each column is a vertical pair: a bottom vertex 10.24 below the surface and a top
            // vertex on it.
            float yBottom = positionY - 10.24f;

            newStart.y = yBottom;

            Vector3 newEnd = newStart;
            newEnd.y = positionY;

            _Vertices[i * sizeof_vert + 0] = newStart;
            _Vertices[i * sizeof_vert + 1] = newEnd;

            // U follows world x, so the texture stays fixed to the terrain as the camera scrolls.
            // V runs from 1 - 10.24*UVPerWorldUnit at the bottom to 1 at the top.
            _UVs[i * sizeof_vert + 0] = new Vector2(newStart.x * UVPerWorldUnit, 1f - (positionY - yBottom) * UVPerWorldUnit);
            _UVs[i * sizeof_vert + 1] = new Vector2(newStart.x * UVPerWorldUnit, 1.0f);
        }

        // Quad i joins column i (vertices 2i, 2i+1) with column i+1 (vertices 2i+2, 2i+3) as two
        // triangles; quad 0, for example, uses 0,1,3 and 3,2,0.
        for (int i = 0; i < numTriangles; i++){
            // Triangle 1 (bottom left)
            _Quads[i * numQuadTriangleIndexes + 0] = (i * sizeof_vert);
            _Quads[i * numQuadTriangleIndexes + 1] = (i * sizeof_vert) + 1;
            _Quads[i * numQuadTriangleIndexes + 2] = (i * sizeof_vert) + 3;

            // Triangle 2 (top right)
            _Quads[i * numQuadTriangleIndexes + 3] = (i * sizeof_vert) + 3;
            _Quads[i * numQuadTriangleIndexes + 4] = (i * sizeof_vert) + 2;
            _Quads[i * numQuadTriangleIndexes + 5] = (i * sizeof_vert);
        }

        for(int i = 0; i < _Colors.Length; i++)
        {
            _Colors[i] = DuneColor;
        }

        // Clearing first means the new triangle indices are never checked against a vertex array
        // of the old size.
        _Mesh.Clear();
        _Mesh.vertices = _Vertices;
        _Mesh.uv = _UVs;
        _Mesh.triangles = _Quads;
        _Mesh.colors = _Colors;
        _Mesh.RecalculateBounds();

	}
}
