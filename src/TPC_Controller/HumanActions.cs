/*
 * Groups a human's actions; the constructor builds the movement actions for the same body.
 */
using TPC_Controller.DZInteractiveObject;

namespace TPC_Controller
{
	public class HumanActions
	{
		private MovingActions _moving;

		public HumanActions(InteractiveObject human)
		{
			_moving = new MovingActions(human);
		}

		public MovingActions Moving
		{
			get { return _moving; }
		}
	}
}
