/*
 * Tests helpers that sit beside the gameplay: the texture loader's lookups by key, a pickup's
 * drift, the width of the UI stretch, HSV colour conversion, percentages, zero padding, list
 * shuffling, smooth increments and file reading and writing. Tests that need loaded scenes or the
 * per-frame clock start a level or the menu first. The others call the static helpers directly.
 */
using System.IO;
using System.Linq;
using Nix.Text;
using UnityEngine;
using Xunit;

public class HelpersTest : GameTest
{
	[Fact]
	public void TheTextureLoaderFindsLabelsSpritesAndColoursByKey()
	{
		PlayLevel(0);
		TextureLoader textures = TextureLoader.Instance;
		// The loader's first decoration sprite is the one the first renderer under Decorations
		// uses.
		Assert.Same(textures.decoration_sprites[0], GameObject.Find("Decorations").GetComponentsInChildren<SpriteRenderer>()[0].sprite);
		Assert.Equal("rock", textures.GetDecorationSprite("rock").name);
		// An unknown decoration name gives null, and so does the bonus type NONE at 384.
		Assert.Null(textures.GetDecorationSprite("palm"));
		Assert.Equal("random", textures.GetLabel(-1));
		Assert.Equal("green", textures.GetLabel(1));
		Assert.Equal("bonus_bomb", textures.GetBonusPickupSprite(BonusHandler.BONUS_TYPE.BOMB).name);
		Assert.Null(textures.GetBonusPickupSprite(BonusHandler.BONUS_TYPE.NONE));
		textures.nb_colors = 2;
		// With nb_colors set to 2, a hundred random colours contain 0 and 1 and nothing else.
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 100).Select(i => textures.GetRandomColor()).Distinct().OrderBy(c => c));
	}

	[Fact]
	public void APickupDriftsWithinItsRadiusAroundItsStart()
	{
		PlayLevel(0);
		// The pickup is taken straight from the pool by its name, not spawned through the bonus
		// handler.
		var pickup = (BonusPickup)Pool.Instance.GetInstance("BonusPickup");
		Vector3 start = pickup.transform.position;
		float farthest = 0;
		for (int i = 0; i < 180; i++) {
			EngineHost.Frame();
			farthest = Mathf.Max(farthest, Vector3.Distance(start, pickup.transform.position));
		}
		// Over 180 frames the pickup moves at least 0.01 from its start but never more than 0.3.
		Assert.InRange(farthest, 0.01f, 0.3f);
	}

	[Fact]
	public void TheStretchIs320DensityPixelsWide()
	{
		Screen.dpi = 240;
		Start();
		Vector2 size = GameObject.Find("Stretch").GetComponent<UIStretch>().relativeSize;
		// 320 density pixels at 240 dpi are 320 × 240 / 160 = 480 pixels, which is 480 / 1280 =
		// 0.375 of the screen width. The 1.5 here is that 240 / 160.
		Assert.Equal(1.5f * 320 / Screen.width, size.x);
		Assert.Equal(1, size.y);
	}

	[Fact]
	public void OffsetAndFromHsvInvertHueSaturationAndValue()
	{
		var colour = new Color(0.25f, 0.75f, 0.5f);
		// The components are on a 0–255 scale. The value is 0.75 × 255 ≈ 191, and the saturation
		// is (0.75 − 0.25) / 0.75 × 255 = 170. The hue of 150 is the angle in degrees for a colour
		// whose largest channel is green.
		Assert.Equal(new[] { 150, 170, 191 }, new[] { colour.Hue(), colour.Saturation(), colour.Value() });
		Color back = ColorHSV.FromHsv(150, 170, 191);
		Assert.Equal(new[] { 150, 170, 191 }, new[] { back.Hue(), back.Saturation(), back.Value() });
		Color offset = colour.Offset(0.2f, 0, -0.2f);
		// Each offset is scaled by 255. The hue goes 150 + 51 = 201 and the value goes 191 − 51 =
		// 140.
		Assert.Equal(new[] { 201, 170, 140 }, new[] { offset.Hue(), offset.Saturation(), offset.Value() });
		// hue wraps, value is clamped
		offset = colour.Offset(1, 0, 1);
		// The hue goes 150 + 255 = 405, which wraps to 45, and the value goes 191 + 255, which is
		// clamped to 255.
		Assert.Equal(new[] { 45, 170, 255 }, new[] { offset.Hue(), offset.Saturation(), offset.Value() });
	}

	[Fact]
	public void PercentOfMaxOrTheDefaultWhenMaxIsNotPositive()
	{
		// 50 of a maximum of 200 is 25 percent. A maximum of 0 or below gives the default instead:
		// 0 when none is passed, otherwise the one given (7 here).
		Assert.Equal(25f, Nix.Maths.Utils.getPercent(200, 50));
		Assert.Equal(0f, Nix.Maths.Utils.getPercent(0, 5));
		Assert.Equal(7f, Nix.Maths.Utils.getPercent(-4f, 5f, 7f));
	}

	[Fact]
	public void NumbersArePaddedWithZerosUpToTheirWidth()
	{
		Assert.Equal("07", Utils.int2String00(7));
		Assert.Equal("123", Utils.int2String00(123));
		Assert.Equal("042", Utils.int2String000(42));
		Assert.Equal("0042", Utils.int2String0000(42));
		// Each helper pads to its width of 2, 3 or 4 digits, and a longer number is kept whole.
		Assert.Equal("12345", Utils.int2String0000(12345));
	}

	[Fact]
	public void ShuffleReordersButKeepsTheElements()
	{
		var list = Enumerable.Range(0, 50).ToList();
		list.Shuffle();
		Assert.NotEqual(Enumerable.Range(0, 50), list);
		Assert.Equal(Enumerable.Range(0, 50), list.OrderBy(i => i));
	}

	[Fact]
	public void SmoothIncrementClimbsToItsTargetInAboutItsDuration()
	{
		var value = new SmoothIncrement(2, 0.1f) { Target = 10 };
		EngineHost.Run(1);
		Assert.InRange(value.CurrentValue, 4f, 6f);
		EngineHost.Run(1.2f);
		// The value is roughly halfway after 1 s and exactly at its target by 2.2 s. Going down to
		// 4 follows the same timing.
		Assert.Equal(10, value.CurrentValue);
		value.Target = 4;
		EngineHost.Run(1);
		Assert.InRange(value.CurrentValue, 6f, 8f);
		EngineHost.Run(1.2f);
		Assert.Equal(4, value.CurrentValue);
	}

	[Fact]
	public void FileReadsBackWhatItWrote()
	{
		string path = Path.Combine(Folder, "file");
		// Non-ASCII text must come back unchanged, so the writer and reader agree on an encoding.
		WorkAround.IO.File.WriteAllText(path, "été");
		Assert.Equal("été", WorkAround.IO.File.ReadAllText(path));
		WorkAround.IO.File.WriteAllBytes(path, new byte[] { 1, 2 });
		Assert.Equal(new byte[] { 1, 2 }, WorkAround.IO.File.ReadAllBytes(path));
	}
}
