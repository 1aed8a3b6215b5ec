namespace UnityEngine
{
	public static class ColorHSV
	{
		/// <summary>
		/// The inverse of ColorExtension's Hue (0 to 360, wrapped), Saturation and Value (0 to 255,
		/// clamped). These two truncate, so each is taken mid-step, v on a 1/4096 grid so that
		/// Saturation's float maths stays exact.
		/// </summary>
		public static Color FromHsv (int p_h, int p_s, int p_v)
		{
			float h = Mathf.Repeat (p_h, 360f) / 60f;
			float v = Mathf.Clamp01 (Mathf.Round ((p_v + 0.5f) * 4096f / 255f) / 4096f);
			float c = v * Mathf.Clamp01 ((p_s + 0.5f) / 255f);
			float x = c * (1f - Mathf.Abs (Mathf.Repeat (h, 2f) - 1f));
			float m = v - c;

			switch ((int)h) {
			case 0: return new Color (v, x + m, m);
			case 1: return new Color (x + m, v, m);
			case 2: return new Color (m, v, x + m);
			case 3: return new Color (m, x + m, v);
			case 4: return new Color (x + m, m, v);
			default: return new Color (v, m, x + m);
			}
		}
	}
}
