// Stand-in for Unity's engine, not Unity: objects, components and scripts, with only the members
// that src/, Juego/ and tests/ call. The life cycle that drives them is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The rotation is ignored, and each component is a shallow copy whose reference fields
        /// still point where the original's did; Unity applies the rotation and redirects
        /// references into the copied object to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            if (!PlayerLoop.building)
                copy.Activate();
            return copy;
        }

        // At the end of the frame.
        public static void Destroy(Object obj) => PlayerLoop.destroyQueue.Add(obj);

        public static void DestroyImmediate(Object obj)
        {
            // A component is only flagged here and stays in its object's list; Unity removes it
            // from the object.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                PlayerLoop.objects.Remove(go);
                PlayerLoop.Stop(go);
            }
        }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        // Joins the open scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = true;
            PlayerLoop.objects.Add(this);
        }

        // For the host: a prefab is kept out of the open scene, and Instantiate puts its copy there.
        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name) { inScene = false };
            PlayerLoop.objects.Remove(prefab);
            return prefab;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script && inScene && activeSelf && !PlayerLoop.building)
                script.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            if (!inScene || PlayerLoop.building)
                return;
            if (value)
                Activate();
            else
                PlayerLoop.Stop(this);
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        internal void Activate()
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                if (destroyed || !activeSelf)
                    return;
                script.Wake();
            }
        }

        // A message reaches every script of an active object, disabled ones too.
        internal void Send(string method, object arg)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                if (!script.destroyed && activeSelf)
                    script.Call(method, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                // Disabling calls no OnDisable here, unlike Unity, which does.
                bool wasEnabled = isEnabled;
                isEnabled = value;
                if (value && !wasEnabled && this is MonoBehaviour script && script.awoken && gameObject.activeSelf)
                    script.Call("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => PlayerLoop.coroutines.Remove(routine);

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.frameCount + PlayerLoop.Frames(time)));

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled && !destroyed && gameObject.activeSelf)
                Call("OnEnable");
        }

        // Calls a message method by name, private or protected, declared here or on a base class.
        internal void Call(string methodName, object arg = null)
        {
            if (!methods.TryGetValue((GetType(), methodName), out MethodInfo method))
            {
                for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), methodName)] = method;
            }
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Runs up to the next yield: null resumes next frame, WaitForSeconds after its time.
        internal void Step()
        {
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            // A yielded Coroutine, like any value other than WaitForSeconds, waits only one frame
            // here; Unity waits for a yielded Coroutine to finish.
            if (!more)
                PlayerLoop.coroutines.Remove(this);
            else
                resumeFrame = Time.frameCount + (routine.Current is WaitForSeconds wait ? PlayerLoop.Frames(wait.seconds) : 1);
        }
    }
}
