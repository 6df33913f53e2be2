// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. The base Object with Unity's null semantics, Instantiate,
// Destroy and the Find calls; the attributes and small enums the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal string m_name;
        internal bool m_destroyed;
        readonly int m_id = ++s_nextId;

        public virtual string name { get => m_name; set => m_name = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => m_id;

        // A destroyed object compares equal to null and converts to false, as in Unity.
        internal static bool IsNull(Object o) => (object)o == null || o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        // Destruction happens at the end of the frame (or after t seconds of scaled time).
        public static void Destroy(Object obj, float t = 0f) => Life.QueueDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target is Component c ? c.m_go : target as GameObject;
            if (!IsNull(g))
                g.transform.root.gameObject.m_keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null, false, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Instantiate(original, null, false, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Cloner.Instantiate(original, parent, false, position, rotation);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace = false) where T : Object
            => Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);

        // Only objects active in the scene are found (not inactive ones, not prefab assets).
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Life.FindAll(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Life.FindAll(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type) => Life.FindAll(type).ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    // AddComponent adds the required components first, as Unity does.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;

        public RequireComponent(Type type, Type type2 = null, Type type3 = null)
        {
            types = new[] { type, type2, type3 };
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
