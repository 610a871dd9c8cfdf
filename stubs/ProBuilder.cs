// Stand-in for ProBuilder: a cube and its vertex colours, written from what the HueCube example
// calls. It is not ProBuilder's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common;

public class pb_IntArray
{
    public int[] array;
}

public class pb_Object : MonoBehaviour
{
    Color[] m_MeshColors;

    // The vertices that share a corner, one group a corner.
    public pb_IntArray[] sharedIndices { get; internal set; }
    public Color[] colors { get; private set; }

    public void SetColors(Color[] colors) => this.colors = colors;

    // Applies the stored colours to the mesh that the screen shows.
    public void Refresh() => m_MeshColors = (Color[])colors.Clone();

    internal override string Shown => " colours " + string.Join(" ", m_MeshColors);
}

public static class pb_ShapeGenerator
{
    // A new object "Cube": four vertices a face, white.
    public static pb_Object CubeGenerator(Vector3 size)
    {
        var vertices = new List<Vector3>();
        for (int axis = 0; axis < 3; axis++)
            foreach (int side in new[] { -1, 1 })
                foreach (var (u, v) in new[] { (-1, -1), (1, -1), (1, 1), (-1, 1) })
                {
                    var corner = new float[3];
                    corner[axis] = side;
                    corner[(axis + 1) % 3] = u;
                    corner[(axis + 2) % 3] = v;
                    vertices.Add(Vector3.Scale(new Vector3(corner[0], corner[1], corner[2]), size) * 0.5f);
                }
        pb_Object cube = new GameObject("Cube").AddComponent<pb_Object>();
        cube.sharedIndices = Enumerable.Range(0, vertices.Count).GroupBy(i => vertices[i]).Select(g => new pb_IntArray { array = g.ToArray() }).ToArray();
        cube.SetColors(Enumerable.Repeat(Color.white, vertices.Count).ToArray());
        cube.Refresh();
        return cube;
    }
}
