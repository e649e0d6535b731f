using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;

namespace AdapterRPGtoTPC
{
	/// <summary>
	/// Puts an RPG object's body into the scene: a root at its position holding the body. A human's
	/// body takes hits through its HumanAdapter and fights through its TPCFightController; the
	/// player's human is the one the controller moves.
	/// </summary>
	public static class SpawnerRPGObjects
	{
		public static InteractiveObject Spawn(RPGGameObject obj)
		{
			GameObject root = new GameObject(obj.GetType().Name);
			root.transform.position = obj.Position;
			root.transform.rotation = obj.Orientation;
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);

			InteractiveObject iObj;
			HumanCharacter human = obj as HumanCharacter;
			if (human != null)
			{
				GameObject head = new GameObject("mixamorig:Head");
				head.transform.SetParent(body.transform, false);
				head.AddComponent<Rigidbody>();
				body.AddComponent<HumanAdapter>();
				body.AddComponent<TPCFightController>();
				if (human.ControlledByPlayer)
				{
					TPCStaticActionListner.TPCHuman = body.AddComponent<HumanObject>();
					iObj = TPCStaticActionListner.TPCHuman;
				}
				else
					iObj = body.AddComponent<InteractiveObject>();
			}
			else
				iObj = body.AddComponent<InteractiveObject>();

			RPGGOTransformsManager.Register(obj, iObj.ObjTransform);
			return iObj;
		}
	}
}
