/*
 * Relays blocks and damage to static subscribers; with none subscribed, a call does nothing.
 */
using System;
using TPC_Controller.DZInteractiveObject;

namespace TPC_Controller
{
	/// <summary>
	/// Blows landed and blocked anywhere in the battle.
	/// </summary>
	public static class TPCGlobalEventSystem
	{
		/// <summary>
		/// Subscribers stay attached across scene loads until they remove themselves.
		/// </summary>
		public static event Action<DamageParameters, InteractiveObject> OnBlock;
		public static event Action<DamageParameters, InteractiveObject> OnDamage;

		public static void Block(DamageParameters damage, InteractiveObject reciver)
		{
			if (OnBlock != null)
				OnBlock(damage, reciver);
		}

		public static void Damage(DamageParameters damage, InteractiveObject reciver)
		{
			if (OnDamage != null)
				OnDamage(damage, reciver);
		}
	}
}
