/*
 * Runs a free-for-all where warriors enter one at a time. Start runs only for a deathmatch: it
 * spawns the first warrior at once, then calls TrySpawn every second starting after two seconds.
 * Each spawn takes the next warrior in order and gives it the next fraction number. OnHumKilling,
 * subscribed in Start and removed in OnDestroy, handles the player's death with a revive dialog or
 * a loss. Otherwise it counts an enemy death and reports a win once every warrior has entered and
 * one spawned warrior is left. Both endings take the current bet from gold when GameProgress is 0.
 */
using System;
using System.Collections.Generic;
using Assets.TournamentPlatform;
using DZ_RPG_Engine;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using UnityEngine.UI;
using AdapterRPGtoTPC;
using Vector3 = UnityEngine.Vector3;


namespace BattleGenerator
{
	public class DeathMathSpawnSystem : MonoBehaviour
	{
		public GameObject ReviveDialogPrefab;

		int _warriorIndex = 0;
		int _fractionIndex = 1;
		/// <summary>
		/// Spawned warriors keyed by scene transform. TrySpawn weighs spawn chance by its count,
		/// and IsAcceptableSpawnPoint checks distances against it.
		/// </summary>
		Dictionary<Transform, HumanCharacter> _spawnedWariors = new Dictionary<Transform, HumanCharacter>();

		const float _spawnMinimumDistance = 10;

		// Use this for initialization
		void Start ()
		{
			if (StaticBattleGenerator.CurrentBattleParams is BattleSPDeathMatch)
			{
				SpawnCharacterInRandomPoint((StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors[0]);
				
				StaticBattleGenerator.CurrentFragsCount = 0;
				StaticBattleGenerator.CurrentEnemiesCount = (StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors.Length - 1;


				InvokeRepeating("TrySpawn", 2, 1);

				AdapterRPGtoTPC.HumanAdapter.OnKillingHum += OnHumKilling;
			}
		}

		void OnDestroy ()
		{
			AdapterRPGtoTPC.HumanAdapter.OnKillingHum -= OnHumKilling;
		}

		void ShowReviveDialog()
		{
			Instantiate (ReviveDialogPrefab);
		}

		void OnHumKilling(HumanCharacter source, HumanCharacter hum)
		{
			Transform transform = RPGGOTransformsManager.GetTransform(hum);
			if (transform == null)
				return;

			Debug.Log ("OnHumKilling");
			// The player's death returns early, so the player stays in _spawnedWariors and no
			// enemy count changes.
			if (hum.ControlledByPlayer)
			{
				if ((AdsManager.IsInternetConection() || GameData.GetGameData().CurrentGold >= ReviveCharacterDialog.GoldCost) &&
				    StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress > 0)
				{
					// The dialog appears after a one-second delay.
					Invoke("ShowReviveDialog", 1);
				}
				else
				{
					GameData.Unload();
					if (StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress == 0)
					{
						// With GameProgress 0 the current bet is deducted, and gold is clamped at
						// zero.
						GameData.GetGameData().CurrentGold -= DeathMatchSettings.CurrentBet;

						if (GameData.GetGameData().CurrentGold < 0)
						{
							GameData.GetGameData().CurrentGold = 0;
						}
					}

					StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, false, 
					                                              StaticBattleGenerator.CurrentFragsCount));
					GameData.GetGameData().Save();
				}
				return;
			}

			_spawnedWariors.Remove(transform);

			StaticBattleGenerator.CurrentEnemiesCount --;
			if (source.ControlledByPlayer)
				StaticBattleGenerator.CurrentFragsCount ++;
			
			// A win needs every warrior to have entered (_warriorIndex past the end) and a single
			// entry left in _spawnedWariors. Example: with 4 warriors all spawned, three enemy
			// deaths leave only the player, Count is 1, and the win is reported.
			if (_spawnedWariors.Count == 1 && StaticBattleGenerator.CurrentBattleParams is BattleSPDeathMatch
			    && _warriorIndex >= (StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors.Length)
			{
				GameData.Unload();
				if (StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress == 0)
				{
					GameData.GetGameData().CurrentGold -= DeathMatchSettings.CurrentBet;

					if (GameData.GetGameData().CurrentGold < 0)
					{
						GameData.GetGameData().CurrentGold = 0;
					}
				}

				StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, true, 
				                                              StaticBattleGenerator.CurrentFragsCount));
				GameData.GetGameData().Save();
			} 
		}

		private void TrySpawn()
		{
			if (!(StaticBattleGenerator.CurrentBattleParams is BattleSPDeathMatch))
				return;

			if ((StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors.Length <= _warriorIndex)
				return;

			// Spawn chance falls as more warriors are alive. With 1 alive it is (1 - 0/3)^3 = 1;
			// with 2 it is (2/3)^3 ≈ 0.30; with 3 it is (1/3)^3 ≈ 0.04. With 4 it is 0, and with
			// more it is negative.
			float ValueOfSpawn = 1 - (_spawnedWariors.Count - 1) / 3f;
			ValueOfSpawn = ValueOfSpawn * ValueOfSpawn * ValueOfSpawn;

			if (UnityEngine.Random.Range(0f, 1f) <= ValueOfSpawn)
			{
				SpawnCharacterInRandomPoint((StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors[_warriorIndex]);
			}
		}
		
		private void SpawnCharacterInRandomPoint(HumanCharacter humChar)
		{
			Transform point;
			int i = 0;
			// Draws random child spawn points until one is at least 10 units from every spawned
			// warrior. After 11 rejected points it returns without advancing _warriorIndex, so the
			// next TrySpawn retries the same warrior.
			do
			{
				point = transform.GetChild(UnityEngine.Random.Range(0, transform.childCount));
				if (i++ > 10)
					return;
			}
			while (!IsAcceptableSpawnPoint(point));
			
			
			// Fraction numbers start at 1 and go up by one per spawn, so no two spawned warriors
			// share one.
			humChar.FractionMask = _fractionIndex;
			_fractionIndex ++;
			humChar.Position = point.position;
			humChar.Orientation = point.rotation;
			humChar.CurrentHealth = humChar.MaxHealth;
			humChar.CurrentEndurence = humChar.MaxEndurence;

			InteractiveObject iObj = AdapterRPGtoTPC.SpawnerRPGObjects.Spawn(humChar);
			_spawnedWariors.Add(iObj.ObjTransform, humChar);

			_warriorIndex ++;
		}

		private bool IsAcceptableSpawnPoint(Transform spawnPoint)
		{
			foreach (KeyValuePair<Transform, HumanCharacter> i in _spawnedWariors)
			{
				if (Vector3.Distance(i.Key.position, spawnPoint.position) < _spawnMinimumDistance)
				{
					return false;
				}
			}
			return true;
		}
	}
}
