// A plain stand-in for the Unity engine: only the members that the game's scripts and its start
// call, so that they run as a console program. No rendering, no physics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Unity has no such field: a destroyed Unity object compares equal to null, while here
        /// references stay non-null and only this flag shows it.
        /// </summary>
        public bool destroyed;

        // Clones the object with its children and components, points references inside the clone
        // at the clone's own parts, then sends Awake and Start to the clone.
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = (original as GameObject).Copy(map);
            foreach (Object part in map.Values)
            {
                foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(part);
                    if (value is Object && map.ContainsKey((Object)value))
                    {
                        field.SetValue(part, map[(Object)value]);
                    }
                }
            }
            // Unity runs Awake during Instantiate but Start later, before the clone's first
            // update; here both run before it returns.
            copy.Broadcast("Awake");
            copy.Broadcast("Start");
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys after the current update and also accepts components; here the flag
            // is set at once and the cast takes only a GameObject.
            obj.destroyed = true;
            ((GameObject)obj).transform.parent = null;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            // Unity also calls OnEnable or OnDisable and stops updates on inactive objects; here
            // only the flag changes.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform)
            {
                components.Remove(transform);
                transform = c as Transform;
            }
            components.Add(c);
            return c;
        }

        // Calls the named method, private or public, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            if (destroyed)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null)
                {
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }

        internal void Broadcast(string methodName)
        {
            SendMessage(methodName);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Broadcast(methodName);
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            GameObject copy = (GameObject)Clone();
            map[this] = copy;
            copy.components = new List<Component>();
            foreach (Component c in components)
            {
                Component part = (Component)c.Clone();
                part.gameObject = copy;
                copy.components.Add(part);
                map[c] = part;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = null;
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(map).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                // Unity keeps the world position by changing localPosition; here localPosition
                // stays as it was.
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        // A child's position is its parent's position plus its localPosition.
        public Vector3 position
        {
            // Unity also applies the parents' rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Light : Component
    {
        public float intensity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Straight lines between keys, held flat past the ends.
        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    return a.value + (keys[i].value - a.value) * (time - a.time) / (keys[i].time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity;
        public static Material skybox;
    }

    public class Material
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            colors.TryGetValue(name, out value);
            return value;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    // Keeps the Euler angles that it was made from; nothing is rotated here.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity = new Quaternion();

        public static Quaternion Euler(Vector3 euler)
        {
            // Unity normalises eulerAngles to 0 to 360; here an angle such as 380 is kept as
            // given.
            return new Quaternion { eulerAngles = euler };
        }
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length)
        {
            return t - (float)System.Math.Floor(t / length) * length;
        }

        public static float Clamp(float value, float min, float max)
        {
            return System.Math.Min(System.Math.Max(value, min), max);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }
}
