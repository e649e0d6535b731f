using System;
using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;

namespace AdapterRPGtoTPC
{
	/// <summary>
	/// Joins a human's body to its HumanCharacter: blows lower its health, and at 0 it falls and
	/// the kill is told once.
	/// </summary>
	public class HumanAdapter : MonoBehaviour
	{
		public static event Action<HumanCharacter, HumanCharacter> OnKillingHum;

		private float _undeadDelay;

		/// <summary>
		/// Seconds left in which blows do nothing, as after a revive.
		/// </summary>
		public float UndeadDelay
		{
			get { return _undeadDelay; }
			set { _undeadDelay = value; }
		}

		void Update()
		{
			if (_undeadDelay > 0)
				_undeadDelay -= Time.deltaTime;
		}

		/// <summary>
		/// A blow from damage.Attacker; a fallen human takes none.
		/// </summary>
		public void Hit(DamageParameters damage)
		{
			HumanCharacter victim = RPGGOTransformsManager.GetRPGGO(transform) as HumanCharacter;
			if (_undeadDelay > 0 || victim == null || victim.CurrentHealth <= 0)
				return;

			victim.CurrentHealth = Mathf.Max(0, victim.CurrentHealth - damage.Damage);
			TPCGlobalEventSystem.Damage(damage, GetComponent<InteractiveObject>());
			if (victim.CurrentHealth > 0)
				return;

			transform.localRotation = Quaternion.Euler(-90, 0, 0);
			HumanCharacter attacker = RPGGOTransformsManager.GetRPGGO(damage.Attacker.ObjTransform) as HumanCharacter;
			if (OnKillingHum != null)
				OnKillingHum(attacker, victim);
		}
	}
}
