using System;
using UnityEngine.SceneManagement;

namespace BattleGenerator
{
	/// <summary>
	/// The battle being played: its start parameters, the running counts and how it ended.
	/// </summary>
	public static class StaticBattleGenerator
	{
		private static BattleStartParams _currentBattleParams;
		private static int _currentFragsCount;
		private static int _currentEnemiesCount;
		private static BattleResult _lastResult;

		public static event Action<BattleResult> OnFinish;

		public static BattleStartParams CurrentBattleParams
		{
			get { return _currentBattleParams; }
			set { _currentBattleParams = value; }
		}

		public static int CurrentFragsCount
		{
			get { return _currentFragsCount; }
			set { _currentFragsCount = value; }
		}

		public static int CurrentEnemiesCount
		{
			get { return _currentEnemiesCount; }
			set { _currentEnemiesCount = value; }
		}

		public static BattleResult LastResult
		{
			get { return _lastResult; }
		}

		/// <summary>
		/// Makes the battle current, offers a fresh revive (a quarter of the win reward, one ad)
		/// and loads the battle's scene.
		/// </summary>
		public static void StartBattle(BattleStartParams startParams)
		{
			_currentBattleParams = startParams;
			ReviveCharacterDialog.GoldCost = Math.Max(1, startParams.ResultHandler.GoldForWin / 4);
			ReviveCharacterDialog.ShowedCount = 0;
			ReviveCharacterDialog.AdAvailible = true;
			SceneManager.LoadScene(startParams.SceneID);
		}

		public static void Finish(BattleResult result)
		{
			result.StartParams.ResultHandler.Execute(result);
			_lastResult = result;
			if (OnFinish != null)
				OnFinish(result);
		}
	}
}
