/*
 * Builds a strip mesh between From and To, both taken relative to this object, with a bottom and a
 * top vertex per sample. Samples are spaced Resolution apart along x, and each top vertex is
 * raised by segmentCurve at that sample's progress from 0 to 1. Each pair of neighbouring samples
 * forms a quad of two triangles.
 */
using UnityEngine;

public class RuinsMesh : MonoBehaviour
{
	public GameObject From;
	public GameObject To;
	private Mesh _Mesh;

	// Use this for initialization
	void Start ()
	{
		Vector3 start = From.transform.position - transform.position;
		Vector3 end = To.transform.position - transform.position;

		Vector3 diff = end - start;

		// Example: an x span of 5 with Resolution 0.1 gives 50 samples, 100 vertices and 49 quads.
		int segments = (int)(diff.x/Resolution);
		int verticesPerSegment = 2;

		int vertexCount = segments * verticesPerSegment;
		int quadCount = segments - 1;
		Debug.Log(quadCount);
		Vector3[] vertices = new Vector3[vertexCount];

		Vector2[] uvs = new Vector2[vertexCount];

		int indiciesPerQuad = 2 * 3;
		int[] triangles = new int[quadCount * indiciesPerQuad];

		_Mesh = new Mesh();
		_Mesh.MarkDynamic();

		for(int s = 0; s < segments; s++)
		{
			// Dividing by segments - 1 puts the first sample on start and the last exactly on end.
			float progress = (float)s/(float)(segments - 1);

			Vector3 basePos = Vector3.Lerp(start, end, progress);

			float elevation = segmentCurve.Evaluate(progress);
			Vector3 offset = basePos + new Vector3(0f, elevation, 0f);

			vertices[s * verticesPerSegment] = basePos;
			vertices[s * verticesPerSegment + 1] = offset;

			// u is x times Resolution and v is elevation times Resolution, so texture coordinates
			// follow local distance.
			uvs[s * verticesPerSegment] = new Vector2(basePos.x * Resolution, 0f);
			uvs[s * verticesPerSegment + 1] = new Vector2(basePos.x * Resolution, elevation * Resolution);

		}

		for(int q = 0; q < quadCount; q++)
		{
			// Vertices 2q and 2q+1 are the bottom and top of sample q, 2q+2 and 2q+3 those of the
			// next, giving triangles (0,1,3) and (3,2,0) in those offsets.
			triangles[q * indiciesPerQuad + 0] = q * verticesPerSegment + 0;
			triangles[q * indiciesPerQuad + 1] = q * verticesPerSegment + 1;
			triangles[q * indiciesPerQuad + 2] = q * verticesPerSegment + 3;

			triangles[q * indiciesPerQuad + 3] = q * verticesPerSegment + 3;
			triangles[q * indiciesPerQuad + 4] = q * verticesPerSegment + 2;
			triangles[q * indiciesPerQuad + 5] = q * verticesPerSegment + 0;
		}

		_Mesh.vertices = vertices;
		_Mesh.uv = uvs;
		_Mesh.triangles = triangles;

		GetComponent<MeshFilter>().mesh = _Mesh;
	}

	public AnimationCurve segmentCurve;

	public float Resolution = 0.1f;
}
