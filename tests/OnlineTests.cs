using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	static T Networked<T> (bool mine) where T : Component, new() {
		T observer = Scene.Add<T> ("Vehicle");
		observer.gameObject.AddComponent<PhotonView> ().isMine = mine;
		return observer;
	}

	static void Send (PhotonObserver owner, PhotonObserver remote) {
		PhotonStream stream = new PhotonStream (true, null);
		owner.OnPhotonSerializeView (stream, new PhotonMessageInfo ());
		remote.OnPhotonSerializeView (new PhotonStream (false, stream.ToArray ()), new PhotonMessageInfo ());
	}

	[Fact]
	public void RemoteCopyFollowsWhatTheOwnerSends () {
		Scene.New ();
		PhotonObserver plain = Networked<PhotonObserver> (true);
		PhotonStream plainStream = new PhotonStream (true, null);
		plain.OnPhotonSerializeView (plainStream, new PhotonMessageInfo ());
		// An observer with no body or vehicle still writes 3 entries to the stream.
		Assert.Equal (3, plainStream.ToArray ().Length);

		PhotonObserver owner = Networked<PhotonObserver> (true);
		Rigidbody2D body = owner.gameObject.AddComponent<Rigidbody2D> ();
		GameObject wheel = new GameObject ("Wheel");
		wheel.AddComponent<Blob> ().centerVertex = new GameObject ("Centre");
		wheel.GetComponent<Blob> ().centerVertex.AddComponent<Rigidbody2D> ().angularVelocity = 90;
		owner.gameObject.AddComponent<Offroader> ().wheels = new[] { wheel };
		PhotonObserver remote = Networked<PhotonObserver> (false);
		remote.transform.position = new Vector3 (3, 3, 0);
		OffroaderNetwork remoteVehicle = remote.gameObject.AddComponent<OffroaderNetwork> ();
		remoteVehicle.wheels = new GameObject[0];

		// The first state received moves the remote straight from (3, 3) to the owner's origin and
		// takes the wheel's angular velocity of 90.
		Send (owner, remote);
		Assert.Equal (Vector3.zero, remote.transform.position);
		Assert.Equal (90, remoteVehicle.remoteWheelAngularVel);
		Scene.Frames (5);
		owner.transform.position = new Vector3 (5, 2, 0);
		owner.transform.eulerAngles = new Vector3 (0, 0, 30);
		body.velocity = new Vector2 (1, 0);
		Send (owner, remote);
		Scene.Frames (2);
		// Two frames after the second send, the remote has gone only part of the way toward (5, 2)
		// and 30 degrees.
		Assert.Equal (2.04f, remote.transform.position.x, 2);
		Assert.Equal (0.8f, remote.transform.position.y, 2);
		Assert.Equal (3.492f, remote.transform.eulerAngles.z, 3);
		Scene.Frames (5);
		float x = remote.transform.position.x;
		Scene.Frames (1);
		// After catching up, x still grows by 0.02 each frame while the sent velocity is (1, 0).
		Assert.Equal (x + 0.02f, remote.transform.position.x, 4);

		// Once the view counts as owned, the copy is no longer moved: its position holds over 3
		// frames.
		remote.GetComponent<PhotonView> ().isMine = true;
		Vector3 held = remote.transform.position;
		Scene.Frames (3);
		Assert.Equal (held, remote.transform.position);
	}

	[Fact]
	public void RemoteVehicleSpinsWheelsFiresRocketsAndShowsItsFlag () {
		Scene.New ();
		OffroaderNetwork vehicle = Networked<OffroaderNetwork> (false);
		vehicle.wheels = new[] { new GameObject ("Wheel") };
		vehicle.flag = new GameObject ("Flag");
		Renderer flag = vehicle.flag.AddComponent<Renderer> ();
		vehicle.remoteWheelAngularVel = 90;
		Scene.Frames (1);
		// An angular velocity of 90 turns the wheel by 1.8 about y in one frame.
		Assert.Equal (1.8f, vehicle.wheels[0].transform.eulerAngles.y, 4);

		// The first RocketExplosion arrives with no rockets listed. With two listed, the next one
		// destroys and removes the first, stops its trail and moves the trail to the root, where
		// the trail outlives the rocket until it is gone by frame 150.
		vehicle.SendMessage ("RocketExplosion");
		GameObject[] rockets = { new GameObject ("Rocket1"), new GameObject ("Rocket2") };
		ParticleSystem trail = Scene.Add<ParticleSystem> ("Trail", rockets[0].transform);
		Scene.Add<ParticleSystem> ("Trail", rockets[1].transform);
		vehicle.rockets.AddRange (rockets);
		vehicle.SendMessage ("RocketExplosion");
		Scene.Frames (1);
		Assert.False (rockets[0]);
		Assert.Same (rockets[1], vehicle.rockets.Single ());
		Assert.False (trail.isPlaying);
		Assert.Same (vehicle.transform.root, trail.transform.parent);
		Scene.Frames (150);
		Assert.False (trail);

		// Empty bytes leave the flag without a texture, while the PNG header gives it a 64 by 32
		// texture.
		vehicle.SendMessage ("ReceiveFlag", new byte[0]);
		Assert.Null (flag.material.mainTexture);
		byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 };
		vehicle.SendMessage ("ReceiveFlag", png);
		Assert.Equal (new[] { 64, 32 }, new[] { flag.material.mainTexture.width, flag.material.mainTexture.height });

		vehicle.SendMessage ("SetCrashedOrNoFuel", true);
		Assert.True (vehicle.crashedOrNoFuel);
	}
}
