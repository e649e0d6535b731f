/*
 * Start parameters for a free-for-all where every warrior but one counts as an enemy. Each read of
 * the arena seed draws a new random value.
 */
using UnityEngine;

using DZ_RPG_Engine;
using TPC_Controller.DZInteractiveObject;
using AdapterRPGtoTPC;

namespace BattleGenerator
{
	public class BattleSPDeathMatch : BattleStartParams 
	{
		HumanCharacter[] _wariors;

		public BattleSPDeathMatch(int sceneID, BattleResultHandler resultHandler, HumanCharacter[] wariors)
			:base(sceneID, resultHandler)
		{
			_wariors = wariors;
			// Counts all warriors but one; an empty array gives -1.
			_enemiesCount = _wariors.Length - 1;
		}

		public HumanCharacter[] Wariors
		{
			get 
			{
				return _wariors;
			}
		}

		public override int ArenaGeneratorSeed
		{
			get
			{
				return Random.Range(int.MinValue, int.MaxValue);
			}
		}
	}
}
