// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. EngineHost: the stand-in's own entry for the host (the example
// and the tests; no script calls it).
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Unloads everything as Unity would (OnDisable, OnDestroy), then forgets scenes, prefabs,
        // PlayerPrefs, invokes, coroutines, Time, Input, device values and the records below
        // (LogToConsole stays as set). An exception from a script's teardown is rethrown at the end.
        public static void Reset()
        {
            Exception first = Life.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Set(1280, 720);
            SystemInfo.systemMemorySize = 4096;
            QualitySettings.Reset();
            Application.targetFrameRate = -1;
            PlayerPrefs.DeleteAll();
            OpenedUrls.Clear();
            QuitCalled = false;
            Errors.Clear();
            EventSystem.current = null;
            if (first != null)
                ExceptionDispatchInfo.Capture(first).Throw();
        }

        // The build index is the registration order (0, 1, ...).
        public static void RegisterScene(string name, Action build) => Life.scenes.Add((name, build));

        // Loads at once: the current scene's objects are destroyed, build runs, then the new objects
        // wake (Awake, OnEnable) in creation order; their Starts run in the next frame.
        public static void LoadScene(string name) => Life.Load(Life.SceneIndex(name));

        public static void LoadScene(int buildIndex) => Life.Load(buildIndex);

        // One frame: time, pending scene load, Starts, FixedUpdate steps, Update, Invokes and
        // coroutines, LateUpdate, end-of-frame destruction.
        public static void Frame(float deltaTime = 1f / 30f) => Life.Frame(deltaTime);

        // Frames until that much unscaled time has passed.
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            if (deltaTime <= 0f)
                throw new ArgumentException("deltaTime must be positive");
            for (double t = 0; t + 1e-6 < seconds; t += deltaTime)
                Frame(deltaTime);
        }

        // Prefabs: a hierarchy whose root is marked as an asset is outside the scene. Its components
        // are never woken or updated, it is not found by Find, FindObjectOfType or the tag searches,
        // and it survives scene loads; Instantiate makes a live scene copy. Create the root with
        // NewPrefab and the children with NewPrefabChild (or new GameObject + SetParent under it)
        // before adding their components, since outside a scene build a component added to an active
        // scene object wakes at once.
        public static GameObject NewPrefab(string name) => new GameObject(name) { m_asset = true };

        public static GameObject NewPrefabChild(GameObject parent, string name)
        {
            var g = new GameObject(name);
            g.transform.AttachRaw(parent.transform);
            return g;
        }

        // The key goes down on the next frame (GetKeyDown true) and up on the one after (GetKeyUp).
        public static void PressKey(KeyCode key) => Input.Press(key);

        // PressKey for KeyCode.Mouse0, which is mouse button 0.
        public static void Tap() => Input.Press(KeyCode.Mouse0);

        public static void SetAxis(string name, float value) => Input.s_axes[name] = value;

        public static void SetTilt(Vector3 acceleration) => Input.acceleration = acceleration;

        public static void SetScreen(int width, int height) => Screen.Set(width, height);

        public static int SystemMemorySize { get => SystemInfo.systemMemorySize; set => SystemInfo.systemMemorySize = value; }

        public static List<string> OpenedUrls { get; } = new List<string>();

        public static bool QuitCalled { get; set; }

        // What Debug.LogError received (also the engine's own errors, such as a SendMessage without receiver).
        public static List<string> Errors { get; } = new List<string>();

        public static bool LogToConsole { get; set; }

        // Pointer events go, as with Unity's event system, to the first object from go upwards that has
        // an enabled handler on an active object.
        public static void PointerDown(GameObject go, Vector2 position)
        {
            var data = new PointerEventData(EventSystem.current) { position = position, pressPosition = position };
            Life.presses[go] = data;
            Life.Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        }

        public static void Drag(GameObject go, Vector2 position)
        {
            PointerEventData data = Life.Press(go, position);
            Life.Pointer<IDragHandler>(go, h => h.OnDrag(data));
        }

        public static void PointerUp(GameObject go, Vector2 position)
        {
            PointerEventData data = Life.Press(go, position);
            Life.presses.Remove(go);
            Life.Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(data));
        }

        // OnCollisionEnter on both sides (each with the other's collider), to every behaviour of an
        // active object, disabled ones too. The contact point is point, or else the other's position.
        public static void Collide(GameObject a, GameObject b, Vector3? point = null)
        {
            bool la = a.Live, lb = b.Live;
            var forA = new Collision(a, b, point ?? b.transform.position);
            var forB = new Collision(b, a, point ?? a.transform.position);
            if (la)
                Life.Contact(a, "OnCollisionEnter", forA);
            if (lb)
                Life.Contact(b, "OnCollisionEnter", forB);
        }

        public static void TriggerEnter(GameObject a, GameObject b) => Life.Trigger(a, b, "OnTriggerEnter");

        public static void TriggerExit(GameObject a, GameObject b) => Life.Trigger(a, b, "OnTriggerExit");

        // OnControllerColliderHit on the controller's object, with the other's collider, at its position.
        public static void ControllerHit(GameObject controllerObject, GameObject other)
        {
            var hit = new ControllerColliderHit
            {
                controller = controllerObject.GetComponent<CharacterController>(),
                collider = other.GetComponent<Collider>(),
                gameObject = other,
                point = other.transform.position,
                normal = (controllerObject.transform.position - other.transform.position).normalized
            };
            if (controllerObject.Live)
                Life.Contact(controllerObject, "OnControllerColliderHit", hit);
        }
    }
}
