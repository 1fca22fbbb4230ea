// Stand-in for the AndrewBox pool (AndrewBox.Pool): Pool_Comp keeps, per unit type, a template and the idle
// units. takeUnit reuses an idle unit or copies the template, and puts it, active, under the pool's "work"
// child; restore() puts it back under the inactive "idle" child (so OnDisable runs) until it is taken again.
using System;
using System.Collections.Generic;
using AndrewBox.Comp;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AndrewBox.Pool
{
    public class Pool_Comp : BaseBehavior
    {
        readonly Dictionary<Type, Pool_List> lists = new Dictionary<Type, Pool_List>();
        Transform work, idle;

        protected override void OnInitFirst() { }
        protected override void OnInitSecond() { }
        protected override void OnUpdate() { }

        public Pool_List getList<T>() where T : Pooled_BehaviorUnit
        {
            if (!lists.TryGetValue(typeof(T), out var list)) lists[typeof(T)] = list = new Pool_List(this);
            return list;
        }

        public T takeUnit<T>() where T : Pooled_BehaviorUnit
        {
            var list = getList<T>();
            T unit = null;
            while (unit == null && list.idle.Count > 0)
            {
                unit = list.idle[list.idle.Count - 1] as T; // null if it was destroyed meanwhile
                list.idle.RemoveAt(list.idle.Count - 1);
            }
            if (unit != null) unit.transform.SetParent(Child(ref work, "work", true), false);
            else
            {
                if (list.template == null) throw new InvalidOperationException("Pool '" + name + "' has no template for " + typeof(T).Name);
                var copy = Object.Instantiate(list.template, Child(ref work, "work", true));
                var go = copy as GameObject ?? ((Component)copy).gameObject;
                unit = go.GetComponent<T>() ?? go.AddComponent<T>();
                unit.home = list;
            }
            unit.isIdle = false;
            unit.gameObject.SetActive(true);
            return unit;
        }

        internal void PutAway(Pooled_BehaviorUnit unit)
        {
            unit.transform.SetParent(Child(ref idle, "idle", false), false);
            unit.isIdle = true;
            unit.home.idle.Add(unit);
        }

        Transform Child(ref Transform child, string childName, bool active)
        {
            if (child == null)
            {
                var go = new GameObject(childName);
                go.SetActive(active);
                child = go.transform;
                child.SetParent(transform, false);
            }
            return child;
        }
    }

    /// <summary>One unit type's part of a pool: its template and its idle units.</summary>
    public class Pool_List
    {
        internal readonly Pool_Comp pool;
        internal readonly List<Pooled_BehaviorUnit> idle = new List<Pooled_BehaviorUnit>();
        internal Object template;

        internal Pool_List(Pool_Comp pool) { this.pool = pool; }

        public void setTemplate(Object template) { this.template = template; }
    }

    public abstract class Pooled_BehaviorUnit : BaseBehavior
    {
        internal Pool_List home;
        internal bool isIdle;

        /// <summary>Back to its pool, hidden, until it is taken again; does nothing if it is already there.</summary>
        public virtual void restore()
        {
            if (home == null || isIdle || home.pool == null) return;
            home.pool.PutAway(this);
        }
    }
}
