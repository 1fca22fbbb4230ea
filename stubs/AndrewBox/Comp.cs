// Stand-in for the AndrewBox framework's components (AndrewBox.Comp): BaseBehavior, whose Awake, Start and
// Update hand on to OnInitFirst, OnInitSecond and OnUpdate, and Singletons, one named object per name.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace AndrewBox.Comp
{
    public abstract class BaseBehavior : MonoBehaviour
    {
        protected abstract void OnInitFirst();
        protected abstract void OnInitSecond();
        protected abstract void OnUpdate();

        void Awake() => OnInitFirst();
        void Start() => OnInitSecond();
        void Update() => OnUpdate();
    }

    public static class Singletons
    {
        static readonly Dictionary<string, Component> known = new Dictionary<string, Component>();

        /// <summary>The T on the object called `name`: the one made before, one in the scene, or a new object.</summary>
        public static T Get<T>(string name) where T : Component
        {
            if (known.TryGetValue(name, out var c) && c != null && c is T found) return found;
            foreach (var root in Engine.Roots)
                foreach (var g in Engine.Walk(root))
                    if (g.name == name && (found = g.GetComponent<T>()) != null) { known[name] = found; return found; }
            found = new GameObject(name).AddComponent<T>();
            known[name] = found;
            return found;
        }
    }
}
