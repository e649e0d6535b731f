using UnityEngine;

namespace TPC_Controller
{
	/// <summary>
	/// Places the camera behind and above its pivot (the parent); the saved "_cameraAngle" from 0
	/// to 1 raises it from level to _maxHeight.
	/// </summary>
	public class CameraAutoOffseter : MonoBehaviour
	{
		[SerializeField]
		private float _distance = 4;
		[SerializeField]
		private float _maxHeight = 3;

		void Start()
		{
			RepositionOffsets();
		}

		public void RepositionOffsets()
		{
			transform.localPosition = new Vector3(0, _maxHeight * PlayerPrefs.GetFloat("_cameraAngle", 1f), -_distance);
			transform.LookAt(transform.parent);
		}
	}
}
