/*
 * Builds a wheel mesh from nbLat = 3 rings of edges + 1 = 23 vertices, plus two centre vertices,
 * giving 71 in total. Each cap is a fan to a centre vertex at the local origin, so the result is a
 * flattened barrel rather than a sphere. Start tips it 90 degrees on x before building.
 */
using UnityEngine;

public class WheelVisualNetwork : MonoBehaviour {
	Vector2[] uvs;
	int[] triangles;
	int nbLat = 3;
	int edges = 22;

	// Use this for initialization
	void Start () {
		Quaternion q = transform.rotation;
		q.eulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
		transform.rotation = q;
		recalculateTrianglesAndUVs ();
	}


	public void recalculateTrianglesAndUVs () {

		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		Mesh m = mf.mesh;
		m.Clear();

		float radius = 0.5f;

		// Each ring adds a duplicate seam vertex so u can reach 1; the two extra slots are the
		// centres, at index 0 and at the last index.
		Vector3[] vertices  = new Vector3[ (edges + 1) * nbLat + 2 ];

		float _pi = Mathf.PI;
		float _2pi = _pi * 2f;

		vertices[ 0 ] = transform.InverseTransformPoint( transform.position );
		for( int lat = 0; lat < nbLat; lat++ ) {
			// Ring angles are pi/4, pi/2 and 3pi/4, so ring heights are about 0.354, 0 and -0.354
			// with the 0.5 radius.
			float a1 = _pi * (lat+1) / (nbLat+1);
			float sin1 = Mathf.Sin( a1 );
			float cos1 = Mathf.Cos( a1 );

			for( int lon = 0; lon <= edges; lon++ ) {
				// The seam vertex reuses angle 0 so it matches the first vertex exactly.
				float a2 = _2pi * (lon == edges ? 0 : lon) / edges;
				float sin2 = Mathf.Sin( a2 );
				float cos2 = Mathf.Cos( a2 );

				// Index = lon + lat * 23 + 1; for example, lat 1 and lon 5 gives 29.
				vertices[ lon + lat * (edges + 1) + 1 ] = new Vector3( -sin1 * cos2, cos1, sin1 * sin2 ) * radius;
			}
		}

		vertices[ vertices.Length - 1 ] = transform.InverseTransformPoint( transform.position );

		uvs = new Vector2[ (edges + 1) * nbLat + 2 ];
		uvs[ 0 ] = Vector2.up;
		uvs[ uvs.Length - 1 ] = Vector2.zero;
		for( int lat = 0; lat < nbLat; lat++ )
			for( int lon = 0; lon <= edges; lon++ ) {
				// v is 0.75, 0.5 and 0.25 for the three rings, and u runs from 0 to 1 around each
				// ring.
				uvs[ lon + lat * (edges + 1) + 1 ] = new Vector2( (float)lon / edges, 1f - (float)(lat + 1) / (nbLat + 1) );
			}

		int vertCount = vertices.Length;
		int vLast = vertCount*2;
		int triCount = vLast*3;
		// Allocates 71 * 2 * 3 = 426 indices, while the loops fill 396 (22 + 88 + 22 triangles),
		// so the last 30 stay 0.
		triangles = new int[triCount];

		int tris = 0;
		for( int lon = 0; lon < edges; lon++ ) {
			triangles[tris++] = lon + 1;
			triangles[tris++] = lon + 2;
			triangles[tris++] = 0;
		}

		for( int lat = 0; lat < nbLat - 1; lat++ )
			for( int lon = 0; lon < edges; lon++ ) {
				int current = lon + lat * (edges + 1) + 1;
				int next = current + edges + 1;

				triangles[tris++] = current + 1;
				triangles[tris++] = current;
				triangles[tris++] = next + 1;

				triangles[tris++] = current;
				triangles[tris++] = next;
				triangles[tris++] = next + 1;
			}

		for( int lon = 0; lon < edges; lon++ ) {
			triangles[tris++] = vertices.Length - 1;
			// Walks the last ring backwards from index 69 to 47 so the end cap faces the opposite
			// way to the first.
			triangles[tris++] = vertices.Length - (lon + 1) - 1;
			triangles[tris++] = vertices.Length - (lon + 2) - 1;
		}

		Vector3[] normals = new Vector3[vertices.Length];
		for (int i = 0; i < vertices.Length; i++) {
			// Each normal points outward from the centre; the two centre entries are zero here and
			// are overwritten below.
			normals[i] = (vertices[i] - vertices[0]).normalized;
		}
		normals[vertices.Length-1] = Vector3.back;
		normals[0] = Vector3.forward;

		m.vertices = vertices;
		m.normals = normals;
		m.uv = uvs;
		m.triangles = triangles;

	}
}
