/*
 * Holds the movement actions for one body, created once in the constructor and shared thereafter.
 */
using TPC_Controller.DZInteractiveObject;

namespace TPC_Controller
{
	public class MovingActions
	{
		private RagdollToStand _ragdollToStand;

		public MovingActions(InteractiveObject human)
		{
			_ragdollToStand = new RagdollToStand(human);
		}

		public RagdollToStand RagdollToStand
		{
			get { return _ragdollToStand; }
		}
	}
}
