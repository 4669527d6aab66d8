// Stand-in for the Unity engine, and not Unity's API: the host's part, which the example drives. It holds
// the scenes by build index and the objects of the loaded ones, runs a frame (Awake, Start, Update,
// coroutines, then a pending scene load) and presses and releases keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> played = new List<string>();
        public static int loads;
        internal static int active, pending = -1;
        static bool building;
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        // A fresh start: every object goes, kept or not, and scene 0 loads.
        public static void Start()
        {
            objects.ToList().ForEach(Remove);
            routines.Clear();
            Input.held.Clear();
            Input.down.Clear();
            played.Clear();
            Time.time = 0;
            Load(0);
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started))
            {
                Call(b, "Update");
            }
            foreach (var r in routines.ToList().Where(r => Time.time >= r.at))
            {
                routines.Remove(r);
                if (r.owner != null)
                {
                    Step(r.owner, r.routine);
                }
            }
            Input.down.Clear();
            Time.time += Time.deltaTime;
            if (pending >= 0)
            {
                Load(pending);
            }
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key))
            {
                Input.down.Add(key);
            }
        }

        public static void Release(KeyCode key) => Input.held.Remove(key);

        // Keeps a prefab out of the scene.
        public static T Prefab<T>(T prefab) where T : Component
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
            }
            return prefab;
        }

        static void Load(int index)
        {
            objects.Where(g => !g.root.kept).ToList().ForEach(Remove);
            active = index;
            pending = -1;
            loads++;
            building = true;
            scenes[index].build();
            building = false;
            objects.ToList().ForEach(Wake);
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Call(MonoBehaviour b, string method)
        {
            if (b != null && b.gameObject.activeInHierarchy)
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        // Awake for each component of an active object that has not had it, and of its children.
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            g.transform.children.ForEach(c => Wake(c.gameObject));
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(c => Remove(c.gameObject));
        }
    }
}
