/*
 * Checks the per-frame callback pool. Instance creates it on first use, each step runs only the
 * enabled subscriptions, and an unsubscribed one stops. A Hoop and a SinCurrency that are toggled
 * off and on must never bring the pool into being. Each test starts with Engine.Reset, so no pool
 * survives from an earlier test.
 */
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
			// Exists is checked before Instance, so this proves that reading Instance creates the
			// pool.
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
			// One step after the swap: a stays at 2 because first is gone, and b goes from 0 to 1
			// because disabling kept second subscribed.
			Engine.Step(Host.FrameTime);
			Assert.Equal(2, a);
			Assert.Equal(1, b);
		}

		[Fact]
		public void AHoopAndACoinMadeWhereThePoolIsAbsentWakeAndToggleWithoutIt()
		{
			Engine.Reset();
			GameObject hoop = null, coin = null;
			Engine.Build(() =>
			{
				hoop = Scenes.Obj("Hoop");
				Scenes.Add<Hoop>(hoop, h => { h.HoopModel = Scenes.Obj("Model", hoop); h.FailStars = Scenes.Obj("FailStars", hoop); h.HoopRenderer = Scenes.Add<MeshRenderer>(h.HoopModel); });
				coin = Scenes.Obj("Coin");
				Scenes.Add<SinCurrency>(coin);
			});
			Engine.Step(Host.FrameTime);
			// Toggling both objects runs their disable and enable paths, which must neither create
			// the pool nor log an error.
			hoop.SetActive(false);
			coin.SetActive(false);
			hoop.SetActive(true);
			coin.SetActive(true);
			Engine.Step(Host.FrameTime);
			Assert.False(GlobalGameObject.GGO<FastUpdate>.Exists());
			Assert.Equal(0, Engine.Errors);
		}
	}
}
