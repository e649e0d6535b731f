/*
 * Sets Time.timeScale to the smallest Limit among the registered TimeScaleLimit objects, or to 1
 * when none are registered; every Add or Remove recomputes it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DZTimeScale
{
	/// <summary>
	/// Time.timeScale is the lowest limit added, 1 with none.
	/// </summary>
	public static class TimeScaleManager
	{
		private static List<TimeScaleLimit> _limits = new List<TimeScaleLimit>();

		public static void Add(TimeScaleLimit limit)
		{
			if (limit == null || _limits.Contains(limit))
				return;
			_limits.Add(limit);
			Apply();
		}

		public static void Remove(TimeScaleLimit limit)
		{
			if (limit != null && _limits.Remove(limit))
				Apply();
		}

		private static void Apply()
		{
			// With limits 0.5 and 0.2 the scale is 0.2; a lone limit of 2 gives 2.
			float scale = _limits.Count == 0 ? 1 : float.MaxValue;
			foreach (TimeScaleLimit limit in _limits)
				scale = Mathf.Min(scale, limit.Limit);
			Time.timeScale = scale;
		}
	}
}
