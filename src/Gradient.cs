/*
 * Recolors every vertex of a UI graphic so its color blends from bottomColor at the lowest vertex
 * to topColor at the highest. ModifyMesh pulls the mesh out as a triangle vertex stream,
 * ModifyVertices finds the vertical range and sets each vertex's color, and the stream is written
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Vertical gradient on a UI mesh: vertex colors run from bottomColor at the lowest point
/// to topColor at the highest point.
/// </summary>

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    /// <summary>
    /// Works on the expanded triangle stream, so a shared corner appears once per triangle and each
    /// copy gets its own color from its own height.
    /// </summary>
    public override void ModifyMesh(VertexHelper vh)
    {
        
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

        // The helper must be emptied first, or the recolored triangles would be added on top of
        // the old ones.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);


    }


    public void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }

        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        // Both bounds start at the first vertex's y, so a value cannot be both above the top and
        // below the bottom, and an else-if is enough.
        for (int i = 1; i < count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiElementHeight = topY - bottomY;

        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = vertexList[i];
            // The blend factor is the vertex's height within the range: with bottomY -50 and topY
            // 50, a vertex at y 0 gets t 0.5, halfway between the two colors.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}
