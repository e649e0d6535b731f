/*
 * Turns a battle outcome into saved gold, story progress and analytics events. The constructor
 * sends a start event. When gameProgress is above zero that event names the story stage; when it
 * is 0 the battle is a deathmatch and the event names the difficulty. On a win, Execute adds the
 * gold from AllGoldForResult, raises story progress unless the battle was a restart, and saves. On
 * either outcome it sends a win or lose event, but only on its first call. Reverse can then put
 * back the gold and progress values read before the last winning Execute.
 */
using UnityEngine;
using Assets.TournamentPlatform;

namespace BattleGenerator
{
	public class BattleResultHandler  
	{
		protected int _fragsGoldMultiplier;
		protected int _goldForWin;
		private float _rewardMultiplier = 1;
        /// <summary>
        /// A value of -1 means there is nothing to undo. A winning Execute stores the pre-reward
        /// values here, and Reverse sets this back to -1 after restoring them.
        /// </summary>
        private int _prevGold = -1;
        private int _prevProgress = -1;

		private int _gameProgress;
		private int _difficulty = 1;
		private bool _rewardForAllEnemies;
		/// <summary>
		/// Cleared after the first Execute. Later calls still add gold on a win, but they send no
		/// second win or lose event.
		/// </summary>
		private bool _notExecuted = true;
		private bool _battleRestarted = false;

		public BattleResultHandler(int fragsGoldMultiplier, int goldForWin, int difficulty, int gameProgress, bool restarted = false)
		{
			_battleRestarted = restarted;
			_fragsGoldMultiplier = fragsGoldMultiplier;
			_goldForWin = goldForWin;
			_gameProgress = gameProgress;
			_difficulty = difficulty;

			// The start event uses CurrentProgress + 1, the stage being played. The win event names
			// _gameProgress, so both name the same stage, a restarted battle too.
			if (_gameProgress > 0)
				MediatorUnityAnalytics.SendEvent("Story_Start_" + (GameData.GetGameData().CurrentProgress + 1), 
					AnalyticEventOnBtnUp.dictionryForAnalityc);
			else
			{
				// Difficulty values outside 1 to 3, such as the 0 the tutorial handler passes,
				// send no start event.
				switch (_difficulty)
				{
				case 1:
					MediatorUnityAnalytics.SendEvent("DM_Start_low", AnalyticEventOnBtnUp.dictionryForAnalityc);
					break;
				case 2:
					MediatorUnityAnalytics.SendEvent("DM_Start_medium", AnalyticEventOnBtnUp.dictionryForAnalityc);
					break;
				case 3:
					MediatorUnityAnalytics.SendEvent("DM_Start_high", AnalyticEventOnBtnUp.dictionryForAnalityc);
					break;
				default:
					break;
				}
			}
		}

		public int FragsGoldMultiplier
		{
			get
			{
				return _fragsGoldMultiplier;
			}
			set
			{
				_fragsGoldMultiplier =  value;
			}
		}

		public int GoldForWin
		{
			get { return _goldForWin; }
		}

		public float RewardMultiplier
		{
			get
			{
				return _rewardMultiplier;
			}
			set
			{
				_rewardMultiplier = value;
			}
		}

		public int GameProgress
		{
			get { return _gameProgress; }
		}

		public bool RewardForAllEnemies
		{
			get
			{
				return _rewardForAllEnemies;
			}
			set
			{
				_rewardForAllEnemies = value;
			}
		}

		public int Difficulty
		{
			get { return _difficulty; }
		}

		public virtual void Execute(BattleResult result)
		{
			if (result.IsPlayerAlive)
			{
				_prevGold = GameData.GetGameData().CurrentGold;
				_prevProgress = GameData.GetGameData().CurrentProgress;
				GameData.GetGameData().CurrentGold += AllGoldForResult(result);

				if (_gameProgress > 0)
				{
					// With restarted set, progress is not increased, but the gold above is still
					// added.
					if (!_battleRestarted)
					TournamentAdapterStatic.IncreaseGameProgress(_gameProgress);

					if (_notExecuted)
						MediatorUnityAnalytics.SendEvent("Story_Win_" + _gameProgress, 
							AnalyticEventOnBtnUp.dictionryForAnalityc);
				}

				if (_gameProgress == 0 && _notExecuted)
				{
					switch (_difficulty)
					{
					case 1:
						MediatorUnityAnalytics.SendEvent("DM_Win_low", AnalyticEventOnBtnUp.dictionryForAnalityc);
						break;
					case 2:
						MediatorUnityAnalytics.SendEvent("DM_Win_medium", AnalyticEventOnBtnUp.dictionryForAnalityc);
						break;
					case 3:
						MediatorUnityAnalytics.SendEvent("DM_Win_high", AnalyticEventOnBtnUp.dictionryForAnalityc);
						break;
					default:
						break;
					}
				}
				GameData.GetGameData().Save();
			}
			else
			{
				// The lose event names CurrentProgress + 1, the same stage the start event named.
				if(_gameProgress > 0 && _notExecuted)
					MediatorUnityAnalytics.SendEvent("Story_Lose_" + (GameData.GetGameData().CurrentProgress + 1), 
						AnalyticEventOnBtnUp.dictionryForAnalityc);
				
				if (_gameProgress == 0 && _notExecuted)
				{
					switch (_difficulty)
					{
					case 1:
						MediatorUnityAnalytics.SendEvent("DM_Lose_low", AnalyticEventOnBtnUp.dictionryForAnalityc);
						break;
					case 2:
						MediatorUnityAnalytics.SendEvent("DM_Lose_medium", AnalyticEventOnBtnUp.dictionryForAnalityc);
						break;
					case 3:
						MediatorUnityAnalytics.SendEvent("DM_Lose_high", AnalyticEventOnBtnUp.dictionryForAnalityc);
						break;
					default:
						break;
					}
				}
			}

			_notExecuted = false;
		}

		/// <summary>
		/// Each part is truncated on its own. Example: 3 kills, multiplier 10, goldForWin 50 and
		/// rewardMultiplier 1.5 give (int)45 + (int)75 = 120. With RewardForAllEnemies set, the
		/// start params' enemy count replaces the kill count.
		/// </summary>
		public virtual int AllGoldForResult(BattleResult result)
		{
			int ret = 0;
			if (_rewardForAllEnemies)
				ret += (int)(result.StartParams.EnemiesCount * _fragsGoldMultiplier * _rewardMultiplier);
			else
				ret = (int)(result.KillingCount * _fragsGoldMultiplier * _rewardMultiplier);

			ret += (int)(_goldForWin * _rewardMultiplier);
			return ret;
		}

		public virtual void Reverse()
		{
			// Acts once per winning Execute. A second call finds -1 and does nothing, and a lost
			// battle never sets the value.
			if (_prevGold >= 0)
			{
				GameData.GetGameData().CurrentGold = _prevGold;
				GameData.GetGameData().CurrentProgress = _prevProgress;
				GameData.GetGameData().Save();
				_prevGold = - 1;
			}
		}
	}
}
