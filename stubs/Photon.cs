// Stand-in for Photon PUN (namespaces Photon.Pun and Photon.Realtime), a game's network service
// that can't be reached here: one client only. An RPC runs the [PunRPC] method of that name on the
// view's own object; PhotonStream carries values in order, as between two clients.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Realtime
{
    public enum RpcTarget { All }
}

namespace Photon.Pun
{
    public class PunRPC : Attribute { }

    public class PhotonView : Behaviour
    {
        /// <summary>Whether this client owns the object; the scene sets it.</summary>
        public bool IsMine;

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (var c in gameObject.components.ToList())
            {
                var method = c.GetType().GetMethod(methodName);
                if (method != null && method.IsDefined(typeof(PunRPC), false)) method.Invoke(c, parameters);
            }
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public struct PhotonMessageInfo { }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public class PhotonStream
    {
        readonly Queue<object> data;
        public bool IsWriting { get; }

        public PhotonStream(bool write, object[] incomingData)
        {
            IsWriting = write;
            data = new Queue<object>(incomingData ?? new object[0]);
        }

        public void SendNext(object obj) => data.Enqueue(obj);
        public object ReceiveNext() => data.Dequeue();
        public object[] ToArray() => data.ToArray();
    }
}
