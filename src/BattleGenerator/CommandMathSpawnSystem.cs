/*
 * Spawns a team match and decides when it ends. Start runs only when the current battle params are
 * a team match. It places each team under its own child of this object, one spawn point per
 * member, and gives team n the fraction n. It counts as enemies only the teams without the player.
 * OnHumKilling, subscribed in Start and removed in OnDestroy, counts player frags and enemy
 * deaths. It flags the match complete on the player's death or when no enemies remain. Update then
 * waits one second and calls Finish, which either offers a revive dialog or reports the result.
 */
using System.Collections.Generic;
using Assets.TournamentPlatform;
using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using UnityEngine.UI;
using AdapterRPGtoTPC;


namespace BattleGenerator
{
	public class CommandMathSpawnSystem : MonoBehaviour
	{
		public GameObject ReviveDialogPrefab;

		int _fractionIndex = 1;
		Dictionary<Transform, HumanCharacter> _spawnedWariors = new Dictionary<Transform, HumanCharacter>();
		bool _isMatchComleteted;
		private int _playerFraction = 1;

		const float _deleyConstFinish = 1;
		float _delayBeforeFinish = _deleyConstFinish;

		// Use this for initialization
		void Start ()
		{
			if (StaticBattleGenerator.CurrentBattleParams is BattleSPCommandMatch)
			{
				StaticBattleGenerator.CurrentFragsCount = 0;
				StaticBattleGenerator.CurrentEnemiesCount = 0;
				var sPCommandMatch = StaticBattleGenerator.CurrentBattleParams as BattleSPCommandMatch;
				StaticBattleGenerator.CurrentEnemiesCount = 0;

				foreach(HumanCharacter[] interWariors in sPCommandMatch.Wariors)
				{
					int spawnPointIndex = 0;
					int localEnemiesCount = 0;

					foreach (HumanCharacter hum in interWariors)
					{
						// Once the player is found, the count is set to -1 and stops growing, so
						// the player's team adds nothing to CurrentEnemiesCount.
						if (localEnemiesCount >= 0)
							localEnemiesCount ++;

						if (hum.ControlledByPlayer)
						{
							localEnemiesCount = -1; 
							_playerFraction = _fractionIndex;
						}

						int childIndex = 0;
						childIndex = _fractionIndex - 1;
						
						// Teams beyond the child count reuse the last child. Members beyond its
						// spawn points all reuse its last point.
						if (childIndex >= transform.childCount)
							childIndex = transform.childCount - 1;

						if (spawnPointIndex >= transform.GetChild(childIndex).childCount)
							spawnPointIndex = transform.GetChild(childIndex).childCount - 1;

						SpawnCharacterInRandomPoint(hum, transform.GetChild(childIndex).GetChild(spawnPointIndex), _fractionIndex);
						
						spawnPointIndex ++;
					}

					if (localEnemiesCount > 0)
						StaticBattleGenerator.CurrentEnemiesCount += localEnemiesCount;

					_fractionIndex++;
				}

				AdapterRPGtoTPC.HumanAdapter.OnKillingHum += OnHumKilling;
			}
		}

		void OnDestroy ()
		{
			AdapterRPGtoTPC.HumanAdapter.OnKillingHum -= OnHumKilling;
		}

		void OnHumKilling(HumanCharacter source, HumanCharacter hum)
		{
			// Deaths of characters with no mapped transform are ignored.
			Transform transform = RPGGOTransformsManager.GetTransform(hum);
			if (transform == null)
				return;

			_spawnedWariors.Remove(transform);

			// The player's first death flags the match complete and returns before frags or enemy
			// counts change.
			if (hum.ControlledByPlayer && !_isMatchComleteted)
			{
				_isMatchComleteted = true;
				return;
			}
			if (source.ControlledByPlayer)
				StaticBattleGenerator.CurrentFragsCount ++;

			Debug.Log ("OnHumKilling " + Time.time);
			// Only characters outside the player's fraction lower the enemy count, so a teammate's
			// death does not.
			if (hum.FractionMask != _playerFraction)
			{
				StaticBattleGenerator.CurrentEnemiesCount --;
			}

			if (StaticBattleGenerator.CurrentEnemiesCount <= 0)
			{
				if (!_isMatchComleteted)
				{
					_isMatchComleteted = true;
				}
			} 
		}
		
		// Update is called once per frame
		void Update () 
		{
			// After completion this counts down one second of scaled game time. It is reset to one
			// second while the match runs, so Finish runs once per completion.
			if (_isMatchComleteted)
			{
				if (_delayBeforeFinish > 0)
				{
					_delayBeforeFinish -= Time.deltaTime;
					if (_delayBeforeFinish <= 0)
					{
						Finish();
					}
				}
			}
			else
			{
				_delayBeforeFinish = _deleyConstFinish;
			}
		}

		private void Finish()
		{
			HumanCharacter playerCharacter = RPGGOTransformsManager.GetRPGGO(TPCStaticActionListner.TPCHuman.ObjTransform) as HumanCharacter;

			if (playerCharacter.CurrentHealth <= 0)
			{
				// A revive is offered only in story battles (GameProgress above zero), and only
				// when IsInternetConection returns true or gold covers the revive cost. Otherwise
				// a loss is reported at once.
				if ((AdsManager.IsInternetConection() || GameData.GetGameData().CurrentGold >= ReviveCharacterDialog.GoldCost) &&
				    StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress > 0)
				{
					ReviveCharacterDialog dialog = ((GameObject)Instantiate (ReviveDialogPrefab)).
						GetComponentInChildren<ReviveCharacterDialog>();
					// After a revive the match resumes. If no enemies are left, it is marked
					// complete again with a fresh one-second delay, so Finish runs again.
					dialog.OnRevived = delegate
					{
						_isMatchComleteted = false;
						if (StaticBattleGenerator.CurrentEnemiesCount <= 0)
						{
							_isMatchComleteted = true;
							_delayBeforeFinish  = _deleyConstFinish;
						}
					};
				}
				else
					StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, false, 
					                                              StaticBattleGenerator.CurrentFragsCount));
			}
			else
				StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, true, StaticBattleGenerator.CurrentFragsCount));
		}

		/// <summary>
		/// Resets the character to full health and endurance at the given point and sets its
		/// fraction. It then spawns the character and records its transform, so OnHumKilling can
		/// remove it.
		/// </summary>
		private void SpawnCharacterInRandomPoint(HumanCharacter humChar, Transform spawnPoint, int fraction)
		{
			Transform point = spawnPoint;
			
			humChar.FractionMask = fraction;
			humChar.Position = point.position;
			humChar.Orientation = point.rotation;
			humChar.CurrentHealth = humChar.MaxHealth;
			humChar.CurrentEndurence = humChar.MaxEndurence;

			InteractiveObject iObj = AdapterRPGtoTPC.SpawnerRPGObjects.Spawn(humChar);
			_spawnedWariors.Add(iObj.ObjTransform, humChar);
		}
	}
}
