// Stand-in for Unity, its Netcode and the game's GnomiumDeposit, whose payout subtracts dead gnomes.
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        // The engine finds a behaviour's private messages by name.
        internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);

        public static void Destroy(MonoBehaviour behaviour) => behaviour.Send("OnDestroy");
    }

    public class GameObject
    {
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var behaviour = new T();
            behaviour.Send("Awake");
            return behaviour;
        }
    }
}

namespace Unity.Netcode
{
    public class NetworkManager
    {
        public static NetworkManager Singleton;
        public bool IsListening, IsServer, IsHost;
    }

    public class NetworkBehaviour : UnityEngine.MonoBehaviour
    {
        public bool IsServer;
    }
}

public class GnomiumDeposit : Unity.Netcode.NetworkBehaviour
{
    public int CompletedTasks, DeadGnomes;

    public int GetRewardFromCompletedTasks() => CompletedTasks - DeadGnomes;
}
