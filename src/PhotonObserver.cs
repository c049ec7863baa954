using UnityEngine;

public class PhotonObserver : MonoBehaviour
{
	private Vector3 remoteEndPosition;
	private Vector3 remoteStartPosition;
	public Vector3 remoteVelocity;
	private float remoteRotation; 
		
	private float lastSyncTime; 
	private float syncTime;
	private float syncDelay;
	private bool firstPositionReceived;

	public float RemoteSmoothing = 3.0f;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if (this.GetComponent<PhotonView>()!=null)
		{
			//Objects we own are driven locally, not interpolated.
			if (this.GetComponent<PhotonView>().isMine)
				return;
		}
		
		//Smoothing
		if (remoteEndPosition != Vector3.zero)
		{
			syncTime+= Time.deltaTime;
			if (syncTime/syncDelay < 1)
			{
				this.transform.position = Vector3.Lerp(remoteStartPosition,remoteEndPosition,syncTime/syncDelay); 
			}
			else if (syncTime/syncDelay < 10)
			{
				this.transform.position += remoteVelocity*Time.deltaTime; 
			}
		}
		
		// A rotation of exactly zero is treated as not yet received.
		if (remoteRotation != 0)
		{
			this.transform.eulerAngles = new Vector3(0,0, Mathf.LerpAngle(this.transform.eulerAngles.z, remoteRotation, Time.deltaTime * RemoteSmoothing)  );
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			//We own this player: send the others our data
			stream.SendNext(new Vector2(this.transform.position.x, this.transform.position.y)); 
			stream.SendNext( this.transform.eulerAngles.z ); 
			
			if (this.GetComponent<Rigidbody2D>() != null)
				stream.SendNext( this.GetComponent<Rigidbody2D>().velocity ); 
			else
				stream.SendNext(Vector2.zero); 
			
			//send the wheel speed,
			//this is used to control the offroaders in this game.
			//It's not pretty but it works.
			if (this.GetComponent<Offroader>() != null)
			{
				// The reader expects this float only when it has an OffroaderNetwork, so both
				// sides must agree or the stream misaligns.
				float lastAngularMomentum = this.GetComponent<Offroader>().wheels[0].GetComponent<Blob>().centerVertex.GetComponent<Rigidbody2D>().angularVelocity;
				stream.SendNext(lastAngularMomentum);
			}
		} 
		else 
		{
			//Network player, receive data
			Vector2 remotePosition = (Vector2)stream.ReceiveNext();
			// The first update snaps the object instead of smoothing from its current spot.
			bool isFirstPosition = !firstPositionReceived;
			firstPositionReceived = true;
   
			remoteRotation = (float)stream.ReceiveNext();
			remoteVelocity = (Vector2)stream.ReceiveNext(); 

			syncTime = 0; 
			// The gap between updates sets the lerp length, e.g. updates 0.1s apart make the lerp
			// take 0.1s.
			syncDelay = Time.time - lastSyncTime;
			lastSyncTime = Time.time;

			//Everything until the next update will be extrapolated based on the last velocity provided.
			Vector2 syncEndPosition = remotePosition + (Vector2)remoteVelocity * syncDelay; 
			remoteEndPosition = new Vector3(syncEndPosition.x, syncEndPosition.y, this.transform.position.z);       
			remoteStartPosition = this.transform.position;

			//Only matters for offroaders.
			if (this.GetComponent<OffroaderNetwork>() != null)
				this.GetComponent<OffroaderNetwork>().remoteWheelAngularVel = (float)stream.ReceiveNext();

			//first one is the starting point
			if (isFirstPosition)
			{
				this.transform.position = remotePosition;
				remoteStartPosition = this.transform.position;
			}
		}
	}

}
