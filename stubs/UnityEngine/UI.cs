// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. UI components hold their values (nothing is drawn);
// the displayed alpha that CrossFadeAlpha moves is read with graphic.canvasRenderer.GetAlpha().
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasRenderer
    {
        readonly UI.Graphic m_graphic;

        internal CanvasRenderer(UI.Graphic graphic)
        {
            m_graphic = graphic;
        }

        public float GetAlpha() => m_graphic.Alpha();
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        Color m_color = Color.white;
        float m_from = 1f, m_to = 1f, m_duration;
        double m_start;
        bool m_unscaled;
        [NonSerialized] CanvasRenderer m_renderer;

        public virtual Color color { get => m_color; set => m_color = value; }

        public RectTransform rectTransform => transform as RectTransform;

        public CanvasRenderer canvasRenderer => m_renderer ?? (m_renderer = new CanvasRenderer(this));

        // The displayed alpha moves linearly from its current value to alpha over duration seconds of
        // scaled (or, with ignoreTimeScale, unscaled) frame time; duration 0 sets it at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_from = Alpha();
            m_to = alpha;
            m_duration = duration;
            m_unscaled = ignoreTimeScale;
            m_start = ignoreTimeScale ? Time.s_unscaled : Time.s_time;
        }

        internal float Alpha()
        {
            double t = m_duration <= 0f ? 1 : ((m_unscaled ? Time.s_unscaled : Time.s_time) - m_start) / m_duration;
            return t >= 1 ? m_to : m_from + (m_to - m_from) * (float)Math.Max(0, t);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float m_fill = 1f;

        // Clamped to 0..1, as Unity does.
        public float fillAmount { get => m_fill; set => m_fill = Mathf.Clamp01(value); }
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
    }

    // value is kept within minValue..maxValue (0..1 by default).
    public class Slider : Selectable
    {
        float m_min, m_max = 1f, m_value;

        public float minValue { get => m_min; set { m_min = value; this.value = m_value; } }

        public float maxValue { get => m_max; set { m_max = value; this.value = m_value; } }

        public float value { get => m_value; set => m_value = Mathf.Clamp(value, m_min, m_max); }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // Vertices and triangle indices of a UI mesh.
    public class VertexHelper
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();
        readonly List<int> m_indices = new List<int>();

        public void Clear()
        {
            m_verts.Clear();
            m_indices.Clear();
        }

        public void AddVert(UIVertex v) => m_verts.Add(v);

        public void AddTriangle(int idx0, int idx1, int idx2) => m_indices.AddRange(new[] { idx0, idx1, idx2 });

        // The plain triangle list: three vertices per triangle, in index order.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            m_indices.ForEach(i => stream.Add(m_verts[i]));
        }

        // Adds the vertices, each three of them a triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int first = m_verts.Count;
            m_verts.AddRange(verts);
            for (int i = 0; i + 2 < verts.Count; i += 3)
                AddTriangle(first + i, first + i + 1, first + i + 2);
        }
    }
}
