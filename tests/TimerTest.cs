/*
 * Checks EventTimer delay, pausing, looping and removal against TimeHelper's private timer list.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TimerTest : GameTest
{
	static bool Ticked(EventTimer p_timer)
	{
		// Reads TimeHelper's private "_timers" field by reflection and reports whether the timer
		// is still in it.
		return ((IList)typeof(TimeHelper).GetField("_timers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TimeHelper.Instance)).Contains(p_timer);
	}

	[Fact]
	public void AGameTimeTimerWaitsItsDelayStopsWhilePausedAndIsDroppedAtItsEnd()
	{
		int ends = 0;
		EventTimer timer = EventTimer.CreateTimer(1f, 0.5f, true, false, () => ends++, false, true);
		EventTimer kept = EventTimer.CreateTimer(0.5f, 0f, true, false, null, false, false);
		EngineHost.Run(0.4f);
		// 0.4 seconds is inside the 0.5 second delay, so nothing is complete yet.
		Assert.Equal(0f, timer.Completion);
		TimeHelper.Instance.Pause(true);
		EngineHost.Run(2f);
		// Pausing the game stops this timer: 0.1 s of delay plus the 1 s duration still remain.
		Assert.Equal(1.1f, timer.TimeRemaining, 3);
		TimeHelper.Instance.Pause(false);
		EngineHost.Run(1.05f);
		Assert.Equal(0, ends);
		Assert.True(Ticked(timer));
		// The 1.05 seconds after unpausing leave 0.05 s, so this step ends the timer once and
		// removes it. Kept, created with other arguments, has ended but stays listed.
		EngineHost.Run(0.1f);
		Assert.Equal(1, ends);
		Assert.True(timer.HasEnded);
		Assert.False(Ticked(timer));
		Assert.True(kept.HasEnded);
		Assert.True(Ticked(kept));
	}

	[Fact]
	public void ALoopingRealTimeTimerEndsOverAndOverWhileTheGameIsPaused()
	{
		int ends = 0;
		EventTimer timer = EventTimer.CreateTimer(0.5f, 0f, true, true, () => ends++);
		TimeHelper.Instance.Pause(true);
		// Pausing does not stop this timer: over 1.6 s it ends at 0.5, 1.0 and 1.5 seconds and
		// stays active.
		EngineHost.Run(1.6f);
		Assert.Equal(3, ends);
		Assert.True(timer.IsActive);
	}
}
