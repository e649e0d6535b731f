/*
 * Builds a bot from inspector settings at this object's position and rotation, then spawns it.
 * Spawn sets stats and fraction, equips armor, and equips either a two-handed weapon or a
 * one-handed weapon with an optional shield. It then builds an AI mask from the ability flags and
 * returns the spawned transform.
 */
using UnityEngine;

using TPC_Controller.DZInteractiveObject;
using DZ_RPG_Engine;
using AdapterRPGtoTPC;

public class BotConfigurator : MonoBehaviour 
{
	public float MaxStrength = 10;
	public float MaxHealth = 10;
	public float MaxEndurance = 10;

	public int Fraction;

	/// <summary>
	/// An index below 0 means no item of that kind. A TwoHand of 0 or more replaces both OneHand
	/// and Shield.
	/// </summary>
	public int Armor = -1;


	public int Shield = -1;
	public int TwoHand = -1;
	public int OneHand;





	public bool CanBlock;
	public bool CanPowerAttack;
	public bool CanDoudge;
	public bool CanKick;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SpawnBot()
	{
		Spawn();
	}

	public Transform Spawn()
	{
		HumanCharacter bot = new HumanCharacter(transform.position, transform.rotation, MaxHealth, 80f);
		bot.MaxSterngth = MaxStrength;
		bot.MaxEndurence = MaxEndurance;
		bot.FractionMask = Fraction;




		if (Armor >= 0)
		{
			int index = Armor;
			// Fraction 2 uses the second half of the cloth list: an index in the first half moves
			// up by half the length. For example, with 8 clothes, index 1 becomes 5. Shields
			// follow the same rule below.
			if (Fraction == 2)
			{
				if (index < RPGObjectsAsset.Instance.Clothes.Length / 2)
				{
					index += RPGObjectsAsset.Instance.Clothes.Length / 2;
				}
			}
			bot.ClosedOnHuman.TryCarryObject(CarringType.CLOTHES, RPGObjectsAsset.Instance.GetCloth(index));
		}
		


		if (TwoHand < 0)
		{
			if (OneHand >= 0)
			bot.ClosedOnHuman.TryCarryObject(CarringType.RIGHT_HAND, RPGObjectsAsset.Instance.GetWeapon(OneHand, WeaponType.One_Handed));

			if (Shield >= 0)
			{
				int index = Shield;
				if (Fraction == 2)
				{
					if (Shield < RPGObjectsAsset.Instance.GetWeaponsCount(WeaponType.Shield) / 2)
					{
						index += RPGObjectsAsset.Instance.GetWeaponsCount(WeaponType.Shield) / 2;
					}
				}
				bot.ClosedOnHuman.TryCarryObject(CarringType.LEFT_HAND, RPGObjectsAsset.Instance.GetWeapon(index, WeaponType.Shield));
			}
		}
		else
		{
			int index = TwoHand;
			bot.ClosedOnHuman.TryCarryObject(CarringType.TWO_HANDS, RPGObjectsAsset.Instance.GetWeapon(index, WeaponType.Two_Handed));
		}


		InteractiveObject obj = SpawnerRPGObjects.Spawn(bot);
		// AI mask bits: 1 block, 2 dodge, 4 power attack, 8 kick. For example, block plus kick
		// gives 9. The mask is set after SpawnerRPGObjects.Spawn has run.
		bot.AILevelMask = 0;
		if (CanBlock)
			bot.AILevelMask ++;
		if (CanKick)
			bot.AILevelMask += 1 << 3;
		if (CanPowerAttack)
			bot.AILevelMask += 1 << 2;
		if (CanDoudge)
			bot.AILevelMask += 1 << 1;
		return obj.ObjTransform;
	}
}
