/*
 * Keeps a static map from each RPG object to the Transform that shows it. Register adds or
 * replaces an entry, GetTransform looks one up by object, and GetRPGGO searches the values for a
 * Transform.
 */
using System.Collections.Generic;
using DZ_RPG_Engine;
using UnityEngine;

namespace AdapterRPGtoTPC
{
	/// <summary>
	/// Which body in the scene shows which RPG object. A destroyed body no longer counts.
	/// </summary>
	public static class RPGGOTransformsManager
	{
		private static Dictionary<RPGGameObject, Transform> _transforms = new Dictionary<RPGGameObject, Transform>();

		public static void Register(RPGGameObject obj, Transform objTransform)
		{
			List<RPGGameObject> gone = new List<RPGGameObject>();
			foreach (KeyValuePair<RPGGameObject, Transform> i in _transforms)
			{
				// Unity's == null is true for a destroyed Transform, so each Register drops dead
				// bodies. They are gathered first because the dictionary can't change while it is
				// enumerated.
				if (i.Value == null)
					gone.Add(i.Key);
			}
			foreach (RPGGameObject i in gone)
				_transforms.Remove(i);
			_transforms[obj] = objTransform;
		}

		public static Transform GetTransform(RPGGameObject obj)
		{
			Transform objTransform;
			if (obj == null || !_transforms.TryGetValue(obj, out objTransform) || objTransform == null)
				return null;
			return objTransform;
		}

		public static RPGGameObject GetRPGGO(Transform objTransform)
		{
			if (objTransform == null)
				return null;
			// This is a linear search, and the first entry holding the Transform wins.
			foreach (KeyValuePair<RPGGameObject, Transform> i in _transforms)
			{
				if (i.Value == objTransform)
					return i.Key;
			}
			return null;
		}
	}
}
