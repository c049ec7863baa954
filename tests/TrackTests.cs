/*
 * Checks the track's pickups and props one at a time in a fresh scene. Piece puts a component on
 * its own object under a new Track parent and runs one frame so its Start has run. Hull makes a
 * box collider with a tag, hull unless another is given, and the tests pass it to the piece
 * through SendMessage as a reported touch. Frames are then run, and positions, scales, sounds and
 * destruction are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
	static Collider2D Hull (string tag = "hull") {
		Collider2D hull = Scene.Add<BoxCollider2D> ("Hull");
		hull.tag = tag;
		return hull;
	}

	static T Piece<T> (Vector3 position) where T : Component, new() {
		// The Track parent lets a test check that a spawned effect lands under the same parent as
		// the piece.
		T piece = Scene.Add<T> (typeof (T).Name, new GameObject ("Track").transform);
		piece.transform.position = position;
		Scene.Frames (1);
		return piece;
	}

	[Fact]
	public void CoinPaysTheHullAndLeavesAnEffectBehind () {
		Scene.New ();
		// The coin's sound is expected to take this volume from the GlobalManager's AudioSource.
		GlobalManager.GetInstance ().GetComponent<AudioSource> ().volume = 0.4f;
		Coin coin = Piece<Coin> (new Vector3 (3, 1, 0));
		int taken = 0;
		coin.CoinTaken += c => taken++;
		float angle = coin.transform.eulerAngles.y;
		Scene.Frames (1);
		// One frame turns the coin by 4 degrees about y.
		Assert.Equal (angle + 4, coin.transform.eulerAngles.y, 3);

		// A collider tagged blob does not take the coin; only the hull tag does.
		coin.SendMessage ("OnTriggerEnter2D", Hull ("blob"));
		Assert.Equal (0, taken);
		coin.SendMessage ("OnTriggerEnter2D", Hull ());
		Assert.Equal (1, taken);
		GameObject effect = GameObject.Find ("CoinTakenEffect(Clone)");
		// The effect appears where the coin was, at (3, 1, 0), while the coin itself has been
		// moved to the origin.
		Assert.Equal (new Vector3 (3, 1, 0), effect.transform.position);
		Assert.Same (coin.transform.parent, effect.transform.parent);
		Assert.Equal (Vector3.zero, coin.transform.position);
		AudioSource sound = coin.GetComponent<AudioSource> ();
		Assert.Equal ("coinTaken2", sound.clip.name);
		Assert.True (sound.isPlaying);
		Assert.Equal (0.4f, sound.volume);
	}

	[Fact]
	public void BonusPaysOnceThenFliesOffAndIsDestroyed () {
		Scene.New ();
		Bonus bonus = Piece<Bonus> (new Vector3 (2, 0, 0));
		bonus.gameObject.AddComponent<BoxCollider2D> ();
		int taken = 0;
		bonus.BonusTaken += b => taken++;

		bonus.SendMessage ("OnTriggerEnter2D", Hull ());
		Assert.Equal (1, taken);
		Assert.Equal ("cashTaken", bonus.GetComponent<AudioSource> ().clip.name);
		// After 61 frames the bonus has lost its collider, risen by 0.8, moved to z -1 and shrunk
		// to zero, yet still exists; 65 more frames destroy it.
		Scene.Frames (61);
		Assert.Null (bonus.GetComponent<Collider2D> ());
		Assert.Equal (new Vector3 (2, 0.8f, -1), bonus.transform.position);
		Assert.Equal (Vector3.zero, bonus.transform.localScale);
		Assert.True (bonus);
		Scene.Frames (65);
		Assert.False (bonus);
	}

	[Fact]
	public void FuelPaysOnceWhileActiveAndSquashes () {
		Scene.New ();
		Fuel fuel = Piece<Fuel> (Vector3.zero);
		int taken = 0;
		fuel.FuelTaken += f => taken++;
		// A fuel can that is not active is not taken.
		fuel.SendMessage ("OnTriggerEnter2D", Hull ());
		Assert.Equal (0, taken);

		fuel.active = true;
		fuel.SendMessage ("OnTriggerEnter2D", Hull ());
		// The first touch clears active, so the second pays nothing.
		fuel.SendMessage ("OnTriggerEnter2D", Hull ());
		Assert.Equal (1, taken);
		Assert.False (fuel.active);
		Assert.Equal ("fuelTaken", fuel.GetComponent<AudioSource> ().clip.name);
		Scene.Frames (5);
		// Five frames in, the can is stretched to 1.5 in y; 36 frames later it is back at unit
		// scale.
		Assert.Equal (1.5f, fuel.transform.localScale.y, 3);
		Scene.Frames (36);
		Assert.Equal (Vector3.one, fuel.transform.localScale);
	}

	[Fact]
	public void FinishLineCompletesTheLevelAndKeepsTheApplause () {
		Scene.New ();
		FinishLine finish = Piece<FinishLine> (Vector3.zero);
		finish.gameObject.AddComponent<BoxCollider2D> ();
		bool completeWhenRaised = true;
		// Records whether the level was already complete at the moment the event fired.
		finish.FinishTaken += f => completeWhenRaised = GlobalManager.GetInstance ().complete;

		finish.SendMessage ("OnTriggerEnter2D", Hull ());
		// FinishTaken is raised before complete is set.
		Assert.False (completeWhenRaised);
		Assert.True (GlobalManager.GetInstance ().complete);
		Scene.Frames (1);
		Assert.Null (finish.gameObject.GetComponent<BoxCollider2D> ());
		// One frame later the collider and the FinishLine component are gone, while the object's
		// AudioSource still plays the applause.
		Assert.False (finish);
		Assert.Equal ("applause", finish.gameObject.GetComponent<AudioSource> ().clip.name);
		Assert.True (finish.gameObject.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void MineCatchesEachBlobOnce () {
		Scene.New ();
		Mine mine = Piece<Mine> (Vector3.zero);
		int touched = 0;
		mine.MineTouched += () => touched++;
		GameObject blob = new GameObject ("Blob");
		BlobVertex vertex = Scene.Add<BlobVertex> ("Vertex", blob.transform);
		vertex.blob = blob;
		vertex.tag = "blob";

		// Two collisions from the same vertex mark its blob as loser and raise MineTouched only
		// once.
		mine.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = vertex.gameObject });
		mine.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = vertex.gameObject });
		Assert.Equal ("loser", blob.tag);
		Assert.Equal (1, touched);
	}

	[Fact]
	public void BrickMeshIsFittedToItsCollider () {
		Scene.New ();
		GameObject go = new GameObject ("Brick");
		go.AddComponent<MeshFilter> ().mesh.vertices = new Vector3[24];
		Brick brick = go.AddComponent<Brick> ();
		brick.size = 2;
		brick.myCollider = go.AddComponent<PolygonCollider2D> ();
		brick.myCollider.points = new[] { new Vector2 (0, 0), new Vector2 (1, 0), new Vector2 (1, 1), new Vector2 (0, 1) };
		Scene.Frames (1);

		Vector3[] v = go.GetComponent<MeshFilter> ().mesh.vertices;
		Assert.Equal (new[] { new Vector3 (0, 0, -1), new Vector3 (0, 0, -1), new Vector3 (0, 0, -1), new Vector3 (0, 0, 1), new Vector3 (0, 0, 1), new Vector3 (0, 0, 1) },
			new[] { 7, 14, 18, 1, 13, 16 }.Select (i => v[i]));
		Assert.Equal (new Vector3 (1, 1, 1), v[21]);
		Assert.Equal (new Vector3 (0, 1, -1), v[6]);
		Assert.Equal (new Vector3 (1, 0, -1), v[5]);
	}

	[Fact]
	public void CameraFollowsTheCharacterAndFliesToItsBack () {
		Scene.New ();
		CameraManager cam = Scene.Add<CameraManager> ("Camera");
		cam.transform.position = new Vector3 (4.4f, 0.5f, -10);
		Scene.Frames (1);
		// Without a character the camera stays where it was placed.
		Assert.Equal (new Vector3 (4.4f, 0.5f, -10), cam.transform.position);

		cam.mainCharacter = new GameObject ("Character");
		cam.mainCharacter.transform.position = new Vector3 (10, 0, 0);
		Scene.Frames (1);
		// A character at x 10 pulls the camera to (5.6, 0.83333, -10) in one frame and tilts it to
		// (17, 3, 3).
		Assert.Equal (new Vector3 (5.6f, 0.83333f, -10), cam.transform.position);
		Assert.Equal (new Vector3 (17, 3, 3), cam.transform.eulerAngles);

		cam.FlyToBack ();
		Scene.Frames (150);
		// At frame 150 each coordinate is halfway from (5.6, 0.83333, -10) to (7, 1, -2.3), e.g. x
		// 6.3 and z -6.15, and the camera ends there by frame 301.
		Assert.Equal (new Vector3 (6.3f, 0.91667f, -6.15f), cam.transform.position);
		Scene.Frames (151);
		Assert.Equal (new Vector3 (7, 1, -2.3f), cam.transform.position);
		Assert.Equal (new Vector3 (6, 50, 0), cam.transform.eulerAngles);
	}

	[Fact]
	public void MenuCameraFitsTheScreenHeight () {
		Scene.New ();
		Screen.SetResolution (1920, 1080, true);
		GameObject go = new GameObject ("Camera");
		go.AddComponent<Camera> ();
		go.AddComponent<MenuCamera> ();
		// 5.4 is half the 1080-pixel height divided by 100.
		Assert.Equal (5.4f, go.GetComponent<Camera> ().orthographicSize, 4);
	}

	[Fact]
	public void PassedObjectsAreDroppedOnceFarBehind () {
		Scene.New ();
		VisualDynamicObject tree = Piece<VisualDynamicObject> (Vector3.zero);
		tree.mainCharacter = new GameObject ("Character");
		tree.mainCharacter.transform.position = new Vector3 (8, 0, 0);
		// A character 8 units ahead keeps the tree; at 8.1 it is destroyed on the next frame.
		Scene.Frames (2);
		Assert.True (tree);
		tree.mainCharacter.transform.position = new Vector3 (8.1f, 0, 0);
		Scene.Frames (1);
		Assert.False (tree);
	}

	[Fact]
	public void NetworkWheelMeshIsBuiltFacingTheCamera () {
		Scene.New ();
		GameObject wheel = new GameObject ("Wheel");
		Mesh mesh = wheel.AddComponent<MeshFilter> ().mesh;
		wheel.AddComponent<WheelVisualNetwork> ();
		Scene.Frames (1);

		Assert.Equal (new Vector3 (90, 0, 0), wheel.transform.eulerAngles);
		// 71 vertices: a centre at index 0, 69 at radius 0.5, and one at index 70 whose normal
		// points back, against the centre's forward one.
		Assert.Equal (3 * 23 + 2, mesh.vertices.Length);
		Assert.Equal (mesh.vertices.Length, mesh.uv.Length);
		Assert.Equal (Vector3.zero, mesh.vertices[0]);
		Assert.All (mesh.vertices.Skip (1).Take (69), v => Assert.Equal (0.5f, v.magnitude, 4));
		Assert.Equal (Vector3.forward, mesh.normals[0]);
		Assert.Equal (Vector3.back, mesh.normals[70]);
		Assert.Equal (new[] { 1, 2, 0 }, mesh.triangles.Take (3));
		// The triangle after 22*3 + 2*22*6 = 330 indices is (70, 69, 68).
		Assert.Equal (new[] { 70, 69, 68 }, mesh.triangles.Skip (22 * 3 + 2 * 22 * 6).Take (3));
	}
}
