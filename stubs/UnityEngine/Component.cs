// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. Component, Behaviour and MonoBehaviour (Invoke, coroutines), and what a
// coroutine may yield (the coroutines themselves run in Life).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject => m_go;

        public Transform transform => m_go?.m_transform;

        public override string name { get => m_go?.name; set => m_go.name = value; }

        public string tag { get => m_go.tag; set => m_go.tag = value; }

        public bool CompareTag(string tag) => m_go.CompareTag(tag);

        public T GetComponent<T>() => m_go.GetComponent<T>();

        public Component GetComponent(Type type) => m_go.GetComponent(type);

        public T[] GetComponents<T>() => m_go.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => m_go.SendMessage(methodName, value, options);

        public void SendMessage(string methodName, SendMessageOptions options) => m_go.SendMessage(methodName, options);

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => m_go.SendMessageUpwards(methodName, value, options);

        public void SendMessageUpwards(string methodName, SendMessageOptions options) => m_go.SendMessageUpwards(methodName, options);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        // Turning a MonoBehaviour on or off in an active object calls OnEnable / OnDisable.
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    if (this is MonoBehaviour mb)
                        Life.EnabledChanged(mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_go != null && m_go.Live;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_live, m_started; // Awake done; OnEnable in force; Start done

        public void Invoke(string methodName, float time) => Life.AddInvoke(this, methodName, time);

        public void CancelInvoke() => Life.invokes.RemoveAll(i => ReferenceEquals(i.mb, this));

        public void CancelInvoke(string methodName) => Life.invokes.RemoveAll(i => ReferenceEquals(i.mb, this) && i.name == methodName);

        public bool IsInvoking() => Life.invokes.Exists(i => ReferenceEquals(i.mb, this));

        public bool IsInvoking(string methodName) => Life.invokes.Exists(i => ReferenceEquals(i.mb, this) && i.name == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Life.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopCoroutine(IEnumerator routine) => Life.coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, this) && c.routine == routine);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    // A scene load: progress 0 until the load happens at the start of the next frame, then 1 and isDone.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        // While false the load waits at progress 0.9, as in Unity.
        public bool allowSceneActivation { get; set; } = true;
    }
}
