// Stand-in for the game's third-person combat controller and bot AI, which are not among these
// scripts: plain walking and striking, with only what the battle scripts need.
using System.Collections.Generic;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace TPC_Controller
{
	/// <summary>
	/// Moves a human's body and strikes with it. A bot walks to the nearest living human of another
	/// fraction and strikes it within reach; the player's body walks by the joystick and strikes when
	/// Attack is pressed. A fallen human does neither.
	/// </summary>
	public class TPCFightController : MonoBehaviour
	{
		private static List<TPCFightController> _fighters = new List<TPCFightController>();

		[SerializeField]
		private float _speed = 3;
		[SerializeField]
		private float _reach = 1.5f;

		private float _nextStrike;

		private HumanCharacter Human
		{
			get { return RPGGOTransformsManager.GetRPGGO(transform) as HumanCharacter; }
		}

		void OnEnable()
		{
			_fighters.Add(this);
		}

		void OnDisable()
		{
			_fighters.Remove(this);
		}

		void Update()
		{
			HumanCharacter human = Human;
			if (human == null || human.CurrentHealth <= 0)
				return;

			Transform root = transform.parent;
			if (human.ControlledByPlayer)
			{
				Vector3 move = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), 0, CrossPlatformInputManager.GetAxis("Vertical"));
				root.position += move * _speed * Time.deltaTime;
				return;
			}

			TPCFightController foe = NearestFoe(human, float.MaxValue);
			if (foe == null)
				return;
			if (Vector3.Distance(transform.position, foe.transform.position) > _reach)
				root.position = Vector3.MoveTowards(root.position, foe.transform.position, _speed * Time.deltaTime);
			else
				Strike();
		}

		/// <summary>
		/// A blow at the nearest foe within reach, once an attack interval (1 / the weapon's speed
		/// seconds): the weapon's damage times the strength over 10. A foe that may block (AI bit 1)
		/// and holds a shield stops one blow in three.
		/// </summary>
		public void Strike()
		{
			HumanCharacter human = Human;
			if (human == null || human.CurrentHealth <= 0 || Time.time < _nextStrike)
				return;
			TPCFightController foe = NearestFoe(human, _reach);
			if (foe == null)
				return;

			Weapon weapon = (human.ClosedOnHuman.ObjectIn(CarringType.RIGHT_HAND) ?? human.ClosedOnHuman.ObjectIn(CarringType.TWO_HANDS)) as Weapon;
			_nextStrike = Time.time + (weapon == null ? 1 : 1 / weapon.Speed);
			DamageParameters damage = new DamageParameters(GetComponent<InteractiveObject>(), (weapon == null ? 0 : weapon.Damage) * human.MaxSterngth / 10);
			HumanCharacter victim = foe.Human;
			if ((victim.AILevelMask & 1) != 0 && victim.ClosedOnHuman.ObjectIn(CarringType.LEFT_HAND) != null && Random.Range(0, 3) == 0)
				TPCGlobalEventSystem.Block(damage, foe.GetComponent<InteractiveObject>());
			else
				foe.GetComponent<HumanAdapter>().Hit(damage);
		}

		private TPCFightController NearestFoe(HumanCharacter human, float reach)
		{
			TPCFightController nearest = null;
			foreach (TPCFightController other in _fighters)
			{
				HumanCharacter hum = other.Human;
				float distance = Vector3.Distance(transform.position, other.transform.position);
				if (hum != null && hum.CurrentHealth > 0 && hum.FractionMask != human.FractionMask && distance <= reach)
				{
					nearest = other;
					reach = distance;
				}
			}
			return nearest;
		}
	}
}
