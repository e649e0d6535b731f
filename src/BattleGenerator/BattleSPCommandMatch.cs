/*
 * Start parameters for a team match: warriors come grouped into teams, and the caller fixes the
 * arena seed. The enemy count is the total size of every team with no player-controlled member.
 */
using UnityEngine;

using DZ_RPG_Engine;
using TPC_Controller.DZInteractiveObject;
using AdapterRPGtoTPC;

namespace BattleGenerator
{
	public class BattleSPCommandMatch : BattleStartParams 
	{
		HumanCharacter[][] _wariors;
		int _arenaGeneratorSeed;

		public BattleSPCommandMatch(int sceneID, BattleResultHandler resultHandler, HumanCharacter[][] wariors, int arenaGeneratorSeed)
			: base (sceneID, resultHandler) 
		{
			_wariors = wariors;
			_arenaGeneratorSeed = arenaGeneratorSeed;

			int enemiesCount = 0;

			// Example: teams of 3 (including the player), 4 and 2 give 6 enemies.
			foreach(HumanCharacter[] i in _wariors)
			{
				bool playerTeam = false;
				foreach(HumanCharacter j in i)
				{
					if (j.ControlledByPlayer)
					{
						playerTeam = true;
						break;
					}
				}

				if (!playerTeam)
					enemiesCount += i.Length;
			}

			_enemiesCount = enemiesCount;
		}

		public HumanCharacter[][] Wariors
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
				return _arenaGeneratorSeed;
			}
		}
	}
}
