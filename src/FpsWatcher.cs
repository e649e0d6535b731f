/*
 * Measures frame rate after a one-second warm-up. It counts all frames for an average since the
 * warm-up ended. It also counts frames per window of just over a second to track the lowest and
 * highest window. The static properties read the last registered instance, so check Availible
 * before using them.
 */
using UnityEngine;

public class FpsWatcher : MonoBehaviour
{
	private float _timeCreated;
	private int _totalFrames;
	private float _secondAvgLastTime;
	private int _secondAvgFrames;
	/// <summary>
	/// -1 means no window has completed yet.
	/// </summary>
	private int _secondMinFps = -1;
	private int _secondMaxFps = -1;
	private float _delayBeforeStart = 1;
	private static FpsWatcher _instance;

	public static void LogFps()
	{
		Debug.LogFormat("[FPS] Avg: {0}, Min: {1}, Max: {2}", AverageFps, SecondMinFps, SecondMaxFps);
	}

	public static float AverageFps
	{
		get { return _instance._totalFrames/(Time.time - _instance._timeCreated); }
	}

	public static int SecondMinFps
	{
		get { return _instance._secondMinFps; }
	}

	public static int SecondMaxFps
	{
		get { return _instance._secondMaxFps; }
	}

	public static bool Availible { get { return _instance != null; } }

	void Start ()
	{
		if (_instance != null)
			Debug.LogWarning("Two or more FpsWatcher's on the scene");
		_instance = this;
	}

	void Update () {
		if (_delayBeforeStart > 0)
		{
			_delayBeforeStart -= Time.deltaTime;
			if (_delayBeforeStart > 0)
				return;
			_timeCreated = Time.time;
			_secondAvgLastTime = Time.time;
		}
		++_secondAvgFrames;
		++_totalFrames;
		// A window closes once more than a second has passed, so its count covers slightly over a
		// second. For example, 57 frames in the first window sets both min and max to 57.
		if (Time.time - _secondAvgLastTime > 1)
		{
			if (_secondMinFps == -1 || _secondAvgFrames < _secondMinFps)
				_secondMinFps = _secondAvgFrames;
			if (_secondAvgFrames > _secondMaxFps)
				_secondMaxFps = _secondAvgFrames;
			_secondAvgLastTime = Time.time;
			_secondAvgFrames = 0;
		}
	}
}
