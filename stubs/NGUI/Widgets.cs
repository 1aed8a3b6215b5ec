// Stand-in for NGUI's widgets: they keep the state the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
	public int width = 100;
	public int height = 100;
}

/// <summary>Measured with a fixed glyph: 10 px wide, 20 px a line.</summary>
public class UILabel : UIWidget {
	private const int GLYPH_WIDTH = 10;
	private const int LINE_HEIGHT = 20;

	public Font trueTypeFont;
	public Material material;
	[SerializeField] private string _text = string.Empty;

	public string text {
		get { return _text; }
		set {
			_text = value;
			Vector2 size = printedSize;
			width = (int)size.x;
			height = (int)size.y;
		}
	}

	public Vector2 printedSize {
		get {
			string[] lines = _text.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest * GLYPH_WIDTH, lines.Length * LINE_HEIGHT);
		}
	}
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UITexture : UIWidget {}

public class UIPanel : MonoBehaviour {
	public Vector2 clipSoftness;
	public Vector4 baseClipRegion;
}

public class UIScrollView : MonoBehaviour {
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement;

	/// <summary>
	/// Empty in this stub, whereas NGUI's UIScrollView.ResetPosition moves the content back to the
	/// top-left of its bounds.
	/// </summary>
	public void ResetPosition() {}
}

public class UIStretch : MonoBehaviour {
	public Vector2 relativeSize = new Vector2(1, 1);
}
