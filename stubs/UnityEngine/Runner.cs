// Stand-in machinery, not a Unity API: a hidden object that runs the engine's own background work (scene
// loads, web requests) as coroutines in the frame loop. A scene switch leaves it alone.
using System.Collections;
using UnityEngine;

namespace StandIn
{
    internal sealed class Runner : MonoBehaviour
    {
        static Runner instance;

        internal static GameObject Host => instance != null ? instance.gameObject : null;

        internal static void Run(IEnumerator routine)
        {
            if (instance == null)
                instance = new GameObject("StandIn.Runner") { hideFlags = HideFlags.HideInHierarchy }.AddComponent<Runner>();
            instance.StartCoroutine(routine);
        }
    }
}
