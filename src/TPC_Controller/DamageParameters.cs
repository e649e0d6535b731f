using TPC_Controller.DZInteractiveObject;

namespace TPC_Controller
{
	/// <summary>
	/// One blow: who struck and how hard.
	/// </summary>
	public class DamageParameters
	{
		private InteractiveObject _attacker;
		private float _damage;

		public DamageParameters(InteractiveObject attacker, float damage)
		{
			_attacker = attacker;
			_damage = damage;
		}

		public InteractiveObject Attacker
		{
			get { return _attacker; }
		}

		public float Damage
		{
			get { return _damage; }
		}
	}
}
