// Stands in for PUN 2's view serialization: the stream and the observer's interface. With no other client here, nothing calls it on a view; a test hands a view a stream as the other client would.
using System.Collections.Generic;

namespace Photon.Pun
{
	public interface IPunObservable
	{
		void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
	}

	public struct PhotonMessageInfo { }

	// the values one view sends in one update, read back in the order they were sent
	public class PhotonStream
	{
		readonly Queue<object> values;

		public bool IsWriting { get; }

		public PhotonStream(bool write, params object[] incoming)
		{
			IsWriting = write;
			values = new Queue<object>(incoming);
		}

		public void SendNext(object value) { values.Enqueue(value); }

		public object ReceiveNext() { return values.Dequeue(); }
	}
}
