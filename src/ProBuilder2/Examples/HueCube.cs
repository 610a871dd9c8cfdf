/*
 * Builds a ProBuilder cube and gives each group of shared vertex indices its own evenly spaced,
 * fully saturated hue, then writes the colors back and refreshes the mesh.
 */
using ProBuilder2.Common;
using UnityEngine;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour	
	{
	
		pb_Object pb;

		void Start()
		{
			pb =  pb_ShapeGenerator.CubeGenerator(Vector3.one);
			int c = pb.sharedIndices.Length;
			Color[] colors = new Color[c];

			// create c number of hues
			for(int i = 0; i < c; i++)
			{
				// Hues are spaced 360/c degrees apart; with c = 4, i = 1 gives 90 degrees.
				colors[i] = HSVtoRGB((((float)i) / c) * 360f, 1f, 1f);
			}
			Color[] new_colors = pb.colors;
			for(int i = 0; i < pb.sharedIndices.Length; i++)
			{
				foreach(int n in pb.sharedIndices[i].array)
					new_colors[n] = colors[i];
			}
			pb.SetColors( new_colors );
			pb.Refresh(); // apply modifications on mesh
		}

		static Color HSVtoRGB(float h, float s, float v) 
		{
			if (s == 0) return new Color(v,v,v,1f);
			else {
				h /= 60;
				float f, p, q, t;
				// Dividing by 60 picks one of six sectors; hue 90 gives h = 1.5, sector 1, f =
				// 0.5, so the color is (0.5, 1, 0).
				int i = (int)Mathf.Floor(h);
				f = h - i;
				p = v * (1f - s);
				q = v * (1f - s * f);
				t = v * (1f - s * (1f - f));

				float r,g,b;
				switch (i) {
				case 0: r = v; g = t; b = p; break;
				case 1: r = q; g = v; b = p; break;
				case 2: r = p; g = v; b = t; break;
				case 3: r = p; g = q; b = v; break;
				case 4: r = t; g = p; b = v; break;
				default: r = v; g = p; b = q; break;
				}

				return new Color(r,g,b,1f);
			}
		}
	}
}
