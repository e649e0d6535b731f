using UnityEngine;

namespace TPC_Controller.DZInteractiveObject
{
	/// <summary>
	/// A body in the scene that the controller can act on.
	/// </summary>
	public class InteractiveObject : MonoBehaviour
	{
		public Transform ObjTransform
		{
			get { return transform; }
		}
	}
}
