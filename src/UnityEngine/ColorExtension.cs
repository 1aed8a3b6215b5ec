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
			float p_min = Mathf.Min (p_color.r, p_color.g, p_color.b);
			float p_max = Mathf.Max (p_color.r, p_color.g, p_color.b);
			// Greys, black included, have no hue.
			if (p_max == p_min)
				return 0;
			
			float p_hue = 0f;
			if (p_max == p_color.r)
				p_hue = 60f * (p_color.g - p_color.b) / (p_max - p_min);
			else if (p_max == p_color.g)
				p_hue = 60f * (p_color.b - p_color.r) / (p_max - p_min) + 120f;
			else if (p_max == p_color.b)
				p_hue = 60f * (p_color.r - p_color.g) / (p_max - p_min) + 240f;
			
			if (p_hue < 0f)
				p_hue += 360f;
			
			return (int)Mathf.Round (p_hue);
		}

		public static int Saturation (this Color p_color)
		{
			
			float p_min = Mathf.Min (p_color.r, p_color.g, p_color.b);
			float p_max = Mathf.Max (p_color.r, p_color.g, p_color.b);
			
			if (p_max == 0f)
				return 0;
			
			return (int)(255f * (p_max - p_min) / p_max);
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
