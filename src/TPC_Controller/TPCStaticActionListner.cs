using TPC_Controller.DZInteractiveObject;

namespace TPC_Controller
{
	/// <summary>
	/// The human the player controls.
	/// </summary>
	public static class TPCStaticActionListner
	{
		private static HumanObject _tpcHuman;

		public static HumanObject TPCHuman
		{
			get { return _tpcHuman; }
			set { _tpcHuman = value; }
		}

		/// <summary>
		/// The hud's Attack button: the player's human strikes.
		/// </summary>
		public static void Attack()
		{
			if (_tpcHuman != null)
				_tpcHuman.GetComponent<TPCFightController>().Strike();
		}
	}
}
