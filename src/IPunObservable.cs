/// <summary>
/// Implementers supply OnPhotonSerializeView, which receives a PhotonStream and PhotonMessageInfo.
/// </summary>
public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
