/*
 * Holds the outcome of one finished battle: the start parameters it was played with, whether the
 * player survived, and how many kills count toward gold.
 */
using UnityEngine;

namespace BattleGenerator
{
	public class BattleResult  
	{
		BattleStartParams _startParams;
		private int _killingCount;
		/// <summary>
		/// Defaults to true, but the constructor always overwrites it.
		/// </summary>
		bool _isPlayerAlive = true;
		public BattleResult(BattleStartParams startParams, bool isPlayerAlive, int killingCount)
		{
			_startParams = startParams;
			_isPlayerAlive = isPlayerAlive;
			_killingCount = killingCount;
		}

		public BattleStartParams StartParams
		{
			get
			{
				return _startParams;
			}
		}

		public bool IsPlayerAlive
		{
			get
			{
				return _isPlayerAlive;
			}
		}

		public int KillingCount
		{
			get 
			{
				return _killingCount;
			}
		}
	}
}
