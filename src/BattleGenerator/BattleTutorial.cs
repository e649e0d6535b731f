/*
 * Tutorial battle on scene 2 whose handler pays no gold, adds no progress and sends no start
 * event.
 */
using System;
using Assets.TournamentPlatform;
using UnityEngine;

namespace BattleGenerator
{
	public class BattleTutorial : BattleStartParams
	{
		public BattleTutorial() : base(2, new BattleResultHandler(0, 0, 0, 0))
		{
		}


		public override int ArenaGeneratorSeed
		{
			get { return UnityEngine.Random.Range(int.MinValue, int.MaxValue); }
		}
	}
}
