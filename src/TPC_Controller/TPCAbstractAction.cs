using TPC_Controller.DZInteractiveObject;

namespace TPC_Controller
{
	/// <summary>
	/// Something the controller makes its object do.
	/// </summary>
	public abstract class TPCAbstractAction
	{
		protected InteractiveObject _owner;

		protected TPCAbstractAction(InteractiveObject owner)
		{
			_owner = owner;
		}

		public abstract void StartAction(object parameter);
	}
}
