#if UNITY_4
using UnityEngine;
#endif
using System.Linq;

namespace UnityEngine
{
	public static class ColorExtension
	{
		public static int Hue (this Color p_color)
		{
			float min = Mathf.Min (p_color.r, p_color.g, p_color.b);
			float max = Mathf.Max (p_color.r, p_color.g, p_color.b);
			// Greys, black included, have no hue.
			if (max == min)
				return 0;
			
			float hue = 0f;
			if (max == p_color.r)
				hue = 60f * (p_color.g - p_color.b) / (max - min);
			else if (max == p_color.g)
				hue = 60f * (p_color.b - p_color.r) / (max - min) + 120f;
			else if (max == p_color.b)
				hue = 60f * (p_color.r - p_color.g) / (max - min) + 240f;
			
			if (hue < 0f)
				hue += 360f;
			
			return (int)Mathf.Round (hue);
		}

		public static int Saturation (this Color p_color)
		{
			
			float min = Mathf.Min (p_color.r, p_color.g, p_color.b);
			float max = Mathf.Max (p_color.r, p_color.g, p_color.b);
			
			if (max == 0f)
				return 0;
			
			return (int)(255f * (max - min) / max);
		}
		
		public static int Value (this Color p_color)
		{
			return (int)(255f * Mathf.Max (p_color.r, p_color.g, p_color.b));
		}
		public static Color Offset (this Color p_color, float p_offset_h, float p_offset_s, float p_offset_v)
		{
			int h = (int)(p_color.Hue () + p_offset_h * 255f);
			int s = (int)(p_color.Saturation () + p_offset_s * 255f);
			int v = (int)(p_color.Value () + p_offset_v * 255f);
			
			return ColorHSV.FromHsv (h, s, v);
		}
	}
}
