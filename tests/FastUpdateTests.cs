using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The shared per-frame pool that Game and the listeners subscribe to, reached through GGO.</summary>
	public class FastUpdateTests
	{
		[Fact]
		public void EnabledHandlesRunEachFrameDisabledOnesWaitAndUnsubscribedOnesStop()
		{
			Engine.Reset();
			Assert.False(GlobalGameObject.GGO<FastUpdate>.Exists());
			int a = 0, b = 0;
			FastUpdate pool = GlobalGameObject.GGO<FastUpdate>.Instance;
			FastUpdate.Interpolation first = pool.Subscribe(() => a++);
			FastUpdate.Interpolation second = pool.Subscribe(() => b++);
			second.Enabled = false;
			Engine.Step(Host.FrameTime);
			Engine.Step(Host.FrameTime);
			Assert.Equal(2, a);
			Assert.Equal(0, b);
			Assert.True(GlobalGameObject.GGO<FastUpdate>.Exists());

			pool.Unsubscribe(first);
			second.Enabled = true;
			Engine.Step(Host.FrameTime);
			Assert.Equal(2, a);
			Assert.Equal(1, b);
		}
	}
}
