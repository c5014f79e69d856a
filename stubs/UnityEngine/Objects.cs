// Stand-in for the Unity engine's scene objects and components, written from what src/ calls.
// Nothing is drawn: renderers, the line renderer and the animator only hold their state.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The clone's references to the original's own object and components point at the clone's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Every field of the original, private ones included, is shallow-copied here, so
            // arrays and lists are shared with the clone; Unity copies only serialized fields,
            // gives arrays their own copies and clones child objects too.
            var clone = (GameObject)original.MemberwiseClone();
            clone.name += "(Clone)";
            clone.components = original.components.ConvertAll(c => (Component)c.MemberwiseClone());
            foreach (var c in clone.components)
            {
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(c);
                        if (value == original)
                        {
                            field.SetValue(c, clone);
                        }
                        else if (value is Component own && own.gameObject == original)
                        {
                            field.SetValue(c, clone.components[original.components.IndexOf(own)]);
                        }
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.scene.Add(clone);
            clone.components.ForEach(Engine.Awake);
            return clone;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as the tag here; Unity throws when the tag is not defined in its
        /// tag list.
        /// </summary>
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Engine.scene.Contains(this))
            {
                Engine.Awake(c);
            }
            return c;
        }

        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

        public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name && !g.destroyed);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Animator : Behaviour
    {
    }

    // An axis-aligned box of size around the object's position.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position)
        {
            points[index] = position;
        }

        public Vector3 GetPosition(int index) => points[index];
    }
}
