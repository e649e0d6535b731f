using TPC_Controller.DZInteractiveObject;
using UnityEngine;

namespace TPC_Controller
{
	/// <summary>
	/// Stands the fallen body up again.
	/// </summary>
	public class RagdollToStand : TPCAbstractAction
	{
		public RagdollToStand(InteractiveObject owner) : base(owner)
		{
		}

		public override void StartAction(object parameter)
		{
			_owner.ObjTransform.localRotation = Quaternion.identity;
		}
	}
}
