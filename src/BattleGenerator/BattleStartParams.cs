/*
 * Base for the parameters a battle starts with: the scene ID and the handler that scores the
 * result. Each subclass fills in the enemy count and supplies the arena seed.
 */
using UnityEngine;

namespace BattleGenerator
{
	public abstract class BattleStartParams  
	{
		protected int _enemiesCount;

		private int _sceneID = 1;
		BattleResultHandler _resultHandler;

		public BattleStartParams(int sceneID, BattleResultHandler resultHandler)
		{
			_resultHandler =resultHandler;
			_sceneID = sceneID;
		}

		public int SceneID
		{
			get
			{
				return _sceneID;
			}
		}

		public int EnemiesCount
		{
			get { return _enemiesCount; }
		}

		public BattleResultHandler ResultHandler
		{
			get
			{
				return _resultHandler;
			}
		}

		public abstract int ArenaGeneratorSeed{get;}
	}
}
