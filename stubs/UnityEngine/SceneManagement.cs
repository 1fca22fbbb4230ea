// Stand-in for Unity's SceneManager. Scenes are built by code the start registers by name. An async load
// rises to 0.9 over a few frames, waits there while allowSceneActivation is false, then, at the end of a
// frame, destroys the current scene's objects, builds the new scene and completes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Stand-in: the code that builds the named scene (between Engine.BeginLoad and EndLoad).</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Switches at once: for the start, outside the frame loop.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName)) Switch(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation();
            Runner.Run(Load(op, sceneName));
            return op;
        }

        static bool Known(string name)
        {
            if (builders.ContainsKey(name)) return true;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been registered.");
            return false;
        }

        // steps at the end of frames, where no message loop is running over the objects it destroys
        static IEnumerator Load(AsyncOperation op, string name)
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();
                if (op.progress < 0.9f) op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation) break;
            }
            Switch(name);
            op.Complete();
        }

        static void Switch(string name)
        {
            foreach (var root in Engine.Roots.ToList())
                if (root != Runner.Host) Object.DestroyImmediate(root);
            builders[name]();
        }
    }
}
