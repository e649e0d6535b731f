namespace DZTimeScale
{
	/// <summary>
	/// An upper bound on the game speed while it is added to TimeScaleManager.
	/// </summary>
	public class TimeScaleLimit
	{
		private float _limit;

		public TimeScaleLimit(float limit)
		{
			_limit = limit;
		}

		public float Limit
		{
			get { return _limit; }
		}
	}
}
