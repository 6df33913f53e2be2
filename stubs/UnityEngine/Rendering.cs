// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. Nothing is drawn or heard: Camera (with a true perspective
// ScreenPointToRay), Renderer, ParticleSystem and AudioSource (play state only).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;
        public bool useOcclusionCulling = true;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main => allCameras.FirstOrDefault(c => c.m_go.tag == "MainCamera");

        public static Camera[] allCameras => Life.FindAll(typeof(Camera)).Cast<Camera>().Where(c => c.m_enabled).ToArray();

        public float aspect => Screen.width / (float)Screen.height;

        // From the near plane through the screen point (pixels, origin bottom left).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            var local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            Quaternion r = transform.rotation;
            return new Ray(transform.position + r * (local * nearClipPlane), r * local);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        public bool isVisible => enabled && m_go.Live;

        public bool isPartOfStaticBatch { get; internal set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class StaticBatchingUtility
    {
        // Marks every Renderer under root as static-batched; nothing else.
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (Renderer r in staticBatchRoot.GetComponentsInChildren<Renderer>(true))
                r.isPartOfStaticBatch = true;
        }
    }

    // Emit does nothing; the deprecated direct start properties are plain values.
    public class ParticleSystem : Component
    {
        public float startSize = 1f, gravityModifier;
        public Color startColor = Color.white;

        public void Emit(int count)
        {
        }
    }

    // Play sets isPlaying and Stop clears it (no sound ends by itself); a disabled source does not play.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1f, volume = 1f;
        [NonSerialized] bool m_playing;

        public bool isPlaying => m_playing && isActiveAndEnabled;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_playing = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Play();

        public void Stop() => m_playing = false;

        public void Pause() => m_playing = false;
    }
}
