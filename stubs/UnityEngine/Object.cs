// Stand-in for the Unity engine: the object model (objects, game objects, components, behaviours),
// written from what the scripts call. It keeps state only; Player.cs plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object reads as null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) => Player.Copy(original, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Player.Copy(original, null, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Player.Wake(copy);
            return copy;
        }

        // The copy keeps the original's local position under the parent.
        public static GameObject Instantiate(GameObject original, Transform parent) => Player.Copy(original, parent);

        public static void Destroy(Object obj) => Player.Destroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : (GameObject)obj;
            go.transform.Root().gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, prefab, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
            transform = (Transform)Player.Attach(this, typeof(Transform));
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => Player.SetActive(this, value);
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component
        {
            Component c = Player.Attach(this, typeof(T));
            if (!Player.building && !prefab && activeInHierarchy) Player.Wake(this);
            return (T)(object)c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        // Active scene objects only, in creation order.
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Player.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal int order;
        internal bool awoken, started;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled { get => isEnabled; set => Player.SetEnabled(this, value); }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Player.Schedule(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Player.Schedule(this, methodName, time, repeatRate);
        public void CancelInvoke() => Player.jobs.RemoveAll(j => ReferenceEquals(j.owner, this) && j.method != null);
        public void CancelInvoke(string methodName) => Player.jobs.RemoveAll(j => ReferenceEquals(j.owner, this) && j.method == methodName);

        // Runs the coroutine at once up to its first yield.
        public void StartCoroutine(string methodName, object value = null)
        {
            var routine = (IEnumerator)Player.Method(GetType(), methodName).Invoke(this, value == null ? null : new[] { value });
            Player.Step(new Player.Job { owner = this, routine = routine });
        }
    }

    public class ScriptableObject : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Editor attributes: no behaviour outside the editor.
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
}
