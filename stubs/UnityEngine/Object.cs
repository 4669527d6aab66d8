// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, with just the
// members that the game and the example call. Every GameObject's transform is a RectTransform here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Removal happens at once here, unlike Unity, which destroys the object after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                Host.Remove(g);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;

        // The object itself, or the one that a component belongs to.
        static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = Owner(original);
            GameObject copy = source.Clone();
            copy.name += "(Clone)";
            Host.Wake(copy);
            return original is GameObject ? copy as T : (T)(Object)copy.components[source.components.IndexOf(original as Component)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = Owner(copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Wake(this);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components = components.Select(c => c.CloneTo(copy)).ToList();
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Clone().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal float z;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        float parentZ => parent == null ? 0 : parent.rotation.eulerAngles.z;
        public Quaternion rotation
        {
            get => Quaternion.Euler(new Vector3(0, 0, z + parentZ));
            set => z = value.eulerAngles.z - parentZ;
        }
        public Vector3 localEulerAngles => new Vector3(0, 0, (z % 360 + 360) % 360);

        /// <summary>
        /// The x and y angles are ignored, whereas Unity turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => z += zAngle;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            // A null parent throws here, unlike Unity, where it moves the transform to the scene
            // root.
            newParent.children.Add(this);
        }

        internal override Component CloneTo(GameObject owner)
        {
            Transform copy = (Transform)base.CloneTo(owner);
            copy.parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public AudioClip clip;

        /// <summary>
        /// Records the clip's name instead of playing any sound.
        /// </summary>
        public void Play() => Host.played.Add(clip?.name);
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }
}
