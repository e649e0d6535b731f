using UnityEngine;
using System.Collections;

/// <summary>
/// Repeating hint where a finger swipes from Target's center to the left by half its width.
/// </summary>
public class JoystickSwipeHint : MonoBehaviour 
{
	public float TimeOnSide = 0.5f;
	public RectTransform Target;
	RectTransform _rectTransform;
	Color _buttonImageNormalColor;
	Animator _animator;
	Canvas _canvas;
	
	// Use this for initialization
	void Start ()
	{
		_rectTransform = GetComponent<RectTransform>();
		_rectTransform.position = Target.position;
		_animator = GetComponentInChildren<Animator>();
		// Uses the first Canvas found; its scale factor converts the rect width into screen units.
		_canvas = FindObjectOfType<Canvas>();
		StartCoroutine(WorkCoroutine());
	}

	protected IEnumerator WorkCoroutine()
	{
		while(true)
		{

			_animator.enabled = false;

			yield return new WaitForSecondsRealtime(TimeOnSide);

			_animator.enabled = true;

			_animator.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
			_animator.SetTrigger("reset");
			// Runs for about half a second: i goes from 0 to -1 at twice the unscaled time, and x
			// goes left to half the width.
			for (float i = 0; i > -1; i -= Time.unscaledDeltaTime * 2)
			{
				float x = i * Target.rect.width * _canvas.scaleFactor * 0.5f;
				_rectTransform.position = Target.position + new Vector3(x, 0);

				yield return new WaitForEndOfFrame();
			}

			yield return new WaitForSecondsRealtime(TimeOnSide);

			_animator.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);

			_rectTransform.position = Target.position;
		}
	}

	void OnDestroy () 
	{
		StopAllCoroutines();
	}
}
