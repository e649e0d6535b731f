using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace TPC_Controller
{
	/// <summary>
	/// Turns the battle camera around its up axis by the "Mouse X" axis times Sensitivity.
	/// </summary>
	public class CameraTurner : MonoBehaviour
	{
		private float _sensitivity = 1;

		public float Sensitivity
		{
			get { return _sensitivity; }
			set { _sensitivity = value; }
		}

		void Start()
		{
			_sensitivity = PlayerPrefs.GetFloat("_sensitivity", 1f);
		}

		void Update()
		{
			transform.Rotate(Vector3.up, CrossPlatformInputManager.GetAxis("Mouse X") * _sensitivity, Space.Self);
		}
	}
}
