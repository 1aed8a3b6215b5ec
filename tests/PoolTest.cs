/*
 * Drives the running game through the GameTest helpers to check three things: the object pool,
 * capturing a level from a scene, and loading JSON into level classes. The pool checks call
 * PlayLevel first so that the pool exists. They then advance engine time with EngineHost.Run past
 * an instance's time to live.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTest : GameTest
{
	[Fact]
	public void ThePoolHandsOutByNameReusesDisposedGrowsByStepAndDisposesAfterItsTimeToLive()
	{
		PlayLevel(0);
		PoolGameObject fx = Pool.Instance.GetInstance("FX_Explosion");
		Assert.Equal("FX_Explosion", fx.transform.parent.name);
		Assert.True(fx.gameObject.activeSelf);
		// The explosion's time to live falls between these two steps: it is still live after 0.9
		// seconds and disposed once 1.1 seconds have passed.
		EngineHost.Run(0.9f);
		Assert.False(fx.Disposed);
		EngineHost.Run(0.2f);
		Assert.True(fx.Disposed);
		Assert.False(fx.gameObject.activeSelf);
		// A disposed instance is deactivated and moved to this position rather than destroyed.
		Assert.Equal(new Vector3(1000, 1000, 0), fx.transform.position);
		// With a disposed explosion free, the next request returns that same object instead of
		// creating one.
		Assert.Same(fx, Pool.Instance.GetInstance("FX_Explosion"));

		Transform pickups = GameObject.Find("Pool").transform.Find("BonusPickup");
		for (int i = 0; i < 3; i++) Pool.Instance.GetInstance("BonusPickup");
		// The expected count reads as two children before the loop plus one growth step of five.
		// The third request finds no free pickup, so seven children result.
		Assert.Equal(2 + 5, pickups.childCount);
	}

	[Fact]
	public void AReusedInstanceCountsItsTimeToLiveAfresh()
	{
		PlayLevel(0);
		PoolGameObject fx = Pool.Instance.GetInstance("FX_Explosion");
		EngineHost.Run(0.5f);
		// Disposing by hand after 0.5 seconds and then requesting again gives back the same
		// object.
		Pool.Instance.DisposeInstance(fx);
		Assert.Same(fx, Pool.Instance.GetInstance("FX_Explosion"));
		// The timing below matches a fresh instance, so the 0.5 seconds already spent do not carry
		// over into the reused one.
		EngineHost.Run(0.9f);
		Assert.False(fx.Disposed);
		EngineHost.Run(0.2f);
		Assert.True(fx.Disposed);
		Assert.Same(fx, Pool.Instance.GetInstance("FX_Explosion"));
		// After a second reuse, 1.1 seconds is again enough to dispose it.
		EngineHost.Run(1.1f);
		Assert.True(fx.Disposed);
	}

	[Fact]
	public void ALevelIsCapturedFromTheLiveTrackAndBaseAsItsJsonGaveThem()
	{
		PlayLevel(0);
		// The capture reads the live spline component and FixedBase, and takes cooldown, bullet
		// speed and lives exactly as passed. The asserts compare it against level 0's data.
		var level = new ArcadeLevel(GameObject.Find("Spline").GetComponent<RageSpline>(), FixedBase.Instance, 0.4f, 12f, 4);
		Assert.Equal(new[] { new Vector3(-6f, -0.1f, 0), new Vector3(6f, -0.8f, 0) }, level.LevelSpline.Points);
		Assert.Equal(new[] { Vector3.zero, Vector3.zero }, level.LevelSpline.OutHandles);
		Assert.Equal(new[] { new Vector3(-2.25f, 2.48f, 0), new Vector3(2.25f, 2.03f, 0) }, level.FixedElementsPositions);
		Assert.Equal(new[] { 1, 0 }, level.FixedElementsColors);
		Assert.Equal(new[] { "cactus", "cactus" }, level.Decorations.Select(d => d.SpriteName));
		Assert.Equal(new Vector3(-4.96f, -3.91f, 0), level.Decorations[1].Position);
		Assert.Equal(new object[] { 0.4f, 12f, 4 }, new object[] { level.CannonCooldown, level.BulletSpeed, level.MaximumLives });
	}

	[Fact]
	public void JsonFillsMarkedFieldsNestedAndListedAndLeavesTheRest()
	{
		// Only fields the serializer handles are filled. The nested LevelSpline points and the
		// Decorations list load, while "_remaining_colors" in the text has no effect, as the empty
		// GetRemainingColors shows.
		var level = JsonNestedSerializer.FromJSON<ClassicLevel>(@"{""LevelSpline"": {""Points"": [{""x"": 1, ""y"": 2, ""z"": 3}]},
			""NbColors"": 3, ""BallSpeed"": 1.5, ""Decorations"": [{""SpriteName"": ""rock"", ""Position"": {""x"": 1, ""y"": 0, ""z"": 0}}],
			""_remaining_colors"": [7]}");
		Assert.Equal(new[] { new Vector3(1, 2, 3) }, level.LevelSpline.Points);
		// Keys absent from the text leave their fields null rather than empty.
		Assert.Null(level.LevelSpline.InHandles);
		Assert.Equal(3, level.NbColors);
		Assert.Equal(1.5f, level.BallSpeed);
		Assert.Equal("rock", level.Decorations.Single().SpriteName);
		Assert.Equal(new Vector3(1, 0, 0), level.Decorations[0].Position);
		Assert.Null(level.FixedElementsPositions);
		Assert.Empty(level.GetRemainingColors());
	}
}
