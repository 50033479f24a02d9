using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Game's run tracking as Common joins it: launched from the title, measured from the launch x, ended by a fall.</summary>
	public class GameRunTests
	{
		[Fact]
		public void ARunCountsTenthsOfAUnitPastTheLaunchAndEndsWhenTheLeafFallsBelowMinusThree()
		{
			var host = new Host();
			host.Wait(4f);
			Game game = GlobalGameObject.GGO<Game>.Instance;
			var distances = new List<int>();
			var ended = new List<Game.RunData>();
			game.OnRunUpdate += d => distances.Add(d.Distance);
			game.EndRun += d => ended.Add(d);

			Assert.True(host.Click("Menus/Title(Clone)/Play"));
			host.Wait(1f);
			host.Tap();
			host.Wait(4f);
			Assert.True(game.RunStarted);

			Transform leaf = game.Leaf.transform;
			leaf.position += new Vector3(3.47f, 0f, 0f);
			host.Wait(0.1f);
			Assert.Equal(new[] { 34 }, distances);

			leaf.position = new Vector3(leaf.position.x, -3.5f, 0f);
			host.Wait(0.1f);
			Assert.False(game.RunStarted);
			Assert.Equal(34, Assert.Single(ended).Distance);
			Assert.Equal(0, Engine.Errors);
		}
	}
}
