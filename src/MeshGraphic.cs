/*
 * Builds a ribbon-shaped strip mesh along a polyline of points that other code sets through
 * SetIndexPosition. Each point produces two vertices, pushed to either side of the path by
 * magnitude. Awake allocates the buffers, UVs and triangle indices once. LateUpdate then rebuilds
 * only the vertex positions every frame and scrolls the material's texture offset along v. The
 * mesh needs at least two points, because the last point looks back at the one before it.
 */
using UnityEngine;

public class MeshGraphic: MonoBehaviour 
{
	/// <summary>
	/// Path points in local space, indexed 0..meshPointSize-1. They are written by SetIndexPosition
	/// and read every frame by UpdateMesh.
	/// </summary>
	private Vector3[] _meshPoints;
	public int meshPointSize;

	private Vector3[] _vertices;
	private Vector2[] _uvs;
	private int[] _triangles;
	private Color[] _colors;
	
	private int _quadCount;
    private int _vertexCount;
    private int _uvCount;
    private int _triangleCount;
	
	private Mesh _mesh;

	/* Vars for UV Scroll */
	private float _deltaV;
	private float _vCount;

    public bool scrolling;
	
	public float UVSpeed;
	public float magnitude = 2.0f;

    private Material _Material;

	private void Awake() 
	{
		_meshPoints = new Vector3[meshPointSize];
        _mesh = new Mesh();

        // Sizes follow from the point count. For example, 10 points give 9 quads, 18 triangles, 54
        // triangle indices and 20 vertices.
        _quadCount = meshPointSize-1;
		_triangleCount = 2*_quadCount;
		_vertexCount = meshPointSize * 2;
		
		_triangles = new int[_triangleCount*3];
		_vertices = new Vector3[_vertexCount];
		_colors = new Color[_vertexCount];
		_uvs = new Vector2[_vertexCount];
		_deltaV = 1.0f/(_vertexCount);

		for(int i = 0; i < _vertexCount; i++)
		{
			float v = i/(float)(_vertexCount);

            float s = 0;
            // Even vertices get u = 1 and odd vertices get u = 0, so the texture spans the
            // ribbon's width. v rises from 0 toward 1 along its length.
            if(i%2==0)
            {
                s = 1;
            }

			_uvs[i] = new Vector2(s, v);
			_vCount += _deltaV;

			_colors[i] = Color.white;
		}


		for(int i = 0; i < _quadCount; i++)
		{
			// Quad i joins vertices 2i..2i+3 as two triangles. For example, i = 1 gives (2,3,4)
			// and (3,5,4).
			int j = i * 6;
			_triangles[j+0] = (i*2) + 0;
			_triangles[j+1] = (i*2) + 1;
			_triangles[j+2] = (i*2) + 2;
			
			_triangles[j+3] = (i*2) + 1;
			_triangles[j+4] = (i*2) + 3;
			_triangles[j+5] = (i*2) + 2;
		}
		
		_mesh.vertices = _vertices;
        _mesh.uv = _uvs;
        _mesh.triangles = _triangles;
        _mesh.colors = _colors;
		_mesh.MarkDynamic(); //set mesh to dynamic, to have better performance
		
		GetComponent<MeshFilter>().mesh = _mesh; //set the mesh filter

        UpdateMesh();

        // Renderer.material returns a per-renderer material instance, so the offset scroll below
        // affects only this renderer.
        _Material = GetComponent<Renderer>().material;
	}

    private void LateUpdate()
    {
        UpdateMesh();

        

        Vector2 offset = _Material.mainTextureOffset;
        // Scrolls the texture along v at UVSpeed units per second, independent of frame rate.
        offset.y += UVSpeed * Time.deltaTime;

        _Material.mainTextureOffset = offset;
    }

    /// <summary>
    /// Only stores the point. The mesh picks it up on the next LateUpdate.
    /// </summary>
    public void SetIndexPosition(int index, Vector3 vertex)
	{
		//modifies mesh points.
		_meshPoints[index] = vertex;
	}

	private void UpdateMesh()
	{	
		//Update vertices
		Vector3 point, next;
		Vector3 normal = Vector3.zero;
        for (int i = 0; i < _vertexCount; i++)
        {
            // Vertices 2k and 2k+1 both come from point k.
            int index = Mathf.FloorToInt(i / 2.0f);
            point = _meshPoints[index];

            if (index < _meshPoints.Length - 1)
            {
                next = _meshPoints[index + 1];
            }
            else
            {
                // The last point has no successor, so its previous segment is extrapolated forward
                // to give it a direction.
                Vector3 previousSegment = point - _meshPoints[index - 1];
                next = point + previousSegment;
            }

            if (i % 2 == 0)
            {
                Vector3 dir = (next - point);
                // The side direction is perpendicular to the segment within the XY plane. For
                // example, a segment along +x gives a normal of +y. It is computed on even
                // vertices and reused by the following odd vertex. A zero-length segment
                // normalizes to zero, which collapses both vertices onto the point.
                normal = Vector3.Cross(Vector3.forward, dir);
                normal.Normalize();
            }

            Vector3 position = point;
            if (i % 2 == 0)
            {
                // The ribbon is 2 × magnitude wide: even vertices sit on one side of the point and
                // odd vertices on the other.
                position += -normal * magnitude;

            }
            else
            {
                position += normal * magnitude;
            }


            _vertices[i] = position;
        }

        _mesh.vertices = _vertices;
	}
	
	/// <summary>
	/// Tints every vertex with one color and pushes the array back to the mesh.
	/// </summary>
	public void SetColor(Color c)
	{
		for(int i=0; i < _vertexCount; i++)
		{
			_colors[i] = c;	
		}
		
		_mesh.colors = _colors;
	}
}
