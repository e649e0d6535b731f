namespace TPC_Controller.DZInteractiveObject
{
	/// <summary>
	/// The player's human body, with the actions the controller can start on it.
	/// </summary>
	public class HumanObject : InteractiveObject
	{
		private HumanActions _actions;

		public HumanActions Actions
		{
			get
			{
				if (_actions == null)
					_actions = new HumanActions(this);
				return _actions;
			}
		}
	}
}
