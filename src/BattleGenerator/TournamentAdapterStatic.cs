using Assets.TournamentPlatform;
using DZ_RPG_Engine;
using UnityEngine;

namespace BattleGenerator
{
	/// <summary>
	/// Joins the story tournament to the save: the stage to play comes from CurrentProgress.
	/// </summary>
	public static class TournamentAdapterStatic
	{
		/// <summary>
		/// The story stage at CurrentProgress + offset; offset 0 is the stage to play next.
		/// </summary>
		public static TournamentBattle GetCurrentBattle(int offset)
		{
			return new TournamentBattle(GameData.GetGameData().CurrentProgress + offset);
		}

		/// <summary>
		/// Progress rises to the stage won; it never falls.
		/// </summary>
		public static void IncreaseGameProgress(int stage)
		{
			if (GameData.GetGameData().CurrentProgress < stage)
				GameData.GetGameData().CurrentProgress = stage;
		}

		/// <summary>
		/// The play button: the main character and the stage's allies against its enemies.
		/// </summary>
		public static void StartCurrentBattle()
		{
			TournamentBattle stage = GetCurrentBattle(0);
			HumanCharacter[] team = new HumanCharacter[stage.AlliesCount + 1];
			team[0] = GameData.GetGameData().MainCharacter;
			for (int i = 1; i < team.Length; i++)
				team[i] = CreateBot(stage.EnemyLevel, 1);
			HumanCharacter[] enemies = new HumanCharacter[stage.EnemiesCount];
			for (int i = 0; i < enemies.Length; i++)
				enemies[i] = CreateBot(stage.EnemyLevel, 2);

			int gameProgress = GameData.GetGameData().CurrentProgress + 1;
			BattleResultHandler handler = new BattleResultHandler(stage.GoldPerFrag, stage.GoldForWin, stage.ArenaNum, gameProgress);
			StaticBattleGenerator.StartBattle(new BattleSPCommandMatch((int)Scene.Arena, handler,
				new HumanCharacter[][] { team, enemies }, gameProgress));
		}

		/// <summary>
		/// A bot of the level (1 and up) dressed as BotConfigurator dresses one: better armour,
		/// weapons, stats and AI skills with each level; fraction 2 takes the second half of the looks.
		/// </summary>
		public static HumanCharacter CreateBot(int level, int fraction)
		{
			HumanCharacter bot = new HumanCharacter(Vector3.zero, Quaternion.identity, 6 + 2 * level, 80f);
			bot.MaxSterngth = 6 + 2 * level;
			bot.MaxEndurence = 8 + 2 * level;
			bot.FractionMask = fraction;
			RPGObjectsAsset asset = RPGObjectsAsset.Instance;

			int half = asset.Clothes.Length / 2;
			bot.ClosedOnHuman.TryCarryObject(CarringType.CLOTHES, asset.GetCloth(Mathf.Min(level - 1, half - 1) + (fraction == 2 ? half : 0)));
			if (level >= 6)
				bot.ClosedOnHuman.TryCarryObject(CarringType.TWO_HANDS, asset.GetWeapon(Mathf.Min(level - 6, asset.GetWeaponsCount(WeaponType.Two_Handed) - 1), WeaponType.Two_Handed));
			else
			{
				bot.ClosedOnHuman.TryCarryObject(CarringType.RIGHT_HAND, asset.GetWeapon(level - 1, WeaponType.One_Handed));
				half = asset.GetWeaponsCount(WeaponType.Shield) / 2;
				if (level >= 2)
					bot.ClosedOnHuman.TryCarryObject(CarringType.LEFT_HAND, asset.GetWeapon(Mathf.Min(level - 2, half - 1) + (fraction == 2 ? half : 0), WeaponType.Shield));
			}

			// Block 1, dodge 2, power attack 4, kick 8, one more skill a level from level 2.
			bot.AILevelMask = (1 << Mathf.Clamp(level - 1, 0, 4)) - 1;
			return bot;
		}
	}
}
