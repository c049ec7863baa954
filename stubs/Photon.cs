// Stand-in for Photon Unity Networking (PhotonNetwork, PhotonPlayer, PhotonView, PhotonStream,
// PhotonMessageInfo, ExitGames.Client.Photon.Hashtable), the client of the game's server, which is
// not rebuilt: connecting only records the game version and the state. The stream is a real
// ordered queue of the values sent.
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	/// <summary>A missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key] {
			get { object value; TryGetValue (key, out value); return value; }
			set { base[key] = value; }
		}
	}
}

public class PhotonPlayer
{
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable ();

	/// <summary>Merges the given properties into this player's.</summary>
	public void SetCustomProperties (ExitGames.Client.Photon.Hashtable properties) {
		if (properties == null || properties == customProperties) return;
		foreach (var p in properties) customProperties[p.Key] = p.Value;
	}
}

public static class PhotonNetwork
{
	public static PhotonPlayer player = new PhotonPlayer ();
	public static ConnectionState connectionState = ConnectionState.Disconnected;
	public static string gameVersion;

	public static bool ConnectUsingSettings (string gameVersion) {
		PhotonNetwork.gameVersion = gameVersion;
		connectionState = ConnectionState.Connecting;
		return true;
	}
	public static void Disconnect () { connectionState = ConnectionState.Disconnected; }
}

public class PhotonView : MonoBehaviour
{
	public bool isMine;
}

public class PhotonMessageInfo { }

public class PhotonStream
{
	Queue<object> data;
	public bool isWriting;

	public PhotonStream (bool write, object[] incomingData) {
		isWriting = write;
		data = new Queue<object> (incomingData ?? new object[0]);
	}
	public void SendNext (object value) { data.Enqueue (value); }
	public object ReceiveNext () { return data.Dequeue (); }
	public object[] ToArray () { return data.ToArray (); }
}
