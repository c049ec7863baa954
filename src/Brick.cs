/*
 * Reshapes the brick's mesh at start so its outline matches the four points of its polygon
 * collider, giving it a depth of size along z.
 */
using UnityEngine;

public class Brick : MonoBehaviour {

	public PolygonCollider2D myCollider;
	public float size;
	public bool corrected;
	int[][] corners;

	// Use this for initialization
	void Start () {
		
		corners = new int[4][];
		// Row i lists the six vertex indices placed at collider point i; entries 0 to 2 get z =
		// -size/2 and 3 to 5 get +size/2, so a size of 2 gives -1 and 1.
		corners[0] = new int[] { 7, 14, 18, 1, 13, 16 };
		corners[1] = new int[] { 5, 11, 17, 3, 9, 19 };
		corners[2] = new int[] { 4, 10, 23, 2, 8, 21 };
		corners[3] = new int[] { 6, 12, 20, 0, 15, 22 };

		Mesh oldMesh = GetComponent<MeshFilter>().mesh;	
		Mesh newMesh = new Mesh();

		Vector3[] newVertices = (Vector3[])oldMesh.vertices.Clone();

		for ( int i = 0; i < 4; i++ ) {
			for ( int j = 0; j < 6; j++ ) {

				float koordZ;
				if ( j < 3 ) koordZ = -size / 2;
				else koordZ = size / 2;

				newVertices[ corners[i][j] ] = new Vector3(myCollider.points[i].x, myCollider.points[i].y, koordZ);
			}
		}

		newMesh.vertices = newVertices;
		newMesh.triangles = oldMesh.triangles;
		newMesh.uv = oldMesh.uv;
		newMesh.colors = oldMesh.colors;
		newMesh.tangents = oldMesh.tangents;
		newMesh.RecalculateBounds();
		newMesh.RecalculateNormals();
		GetComponent<MeshFilter>().mesh = newMesh;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
