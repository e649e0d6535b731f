/*
 * Animates a hint finger tapping a UI element in an endless loop. Start moves the hint onto Target
 * and stores the target button's normal image color. The coroutine plays the finger-down state,
 * tints the button with its pressed color and can show a circle for TimeOnButton seconds. It then
 * restores the color, plays finger-up and waits a second before repeating. All waits use real
 * time, so they also run while the game is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonClickHint : MonoBehaviour 
{
	public float TimeOnButton = 0.5f;
	public RectTransform Target;
	public bool DrawCircle;
	[SerializeField] Animator _animator;
	[SerializeField] GameObject _circle; 
	RectTransform _rectTransform;
	Button _targetButton;
	Color _buttonImageNormalColor;
	
	// Use this for initialization
	void Start ()
	{
		_rectTransform = GetComponent<RectTransform>();
		_rectTransform.position = Target.position;
		_targetButton = Target.GetComponent<Button>();
		if (_targetButton != null)
		{
			_buttonImageNormalColor = _targetButton.GetComponent<Image>().color;
		}
		StartCoroutine(WorkCoroutine());
	}

	protected IEnumerator WorkCoroutine()
	{
		while(true)
		{
			_animator.SetBool("down", true);

			yield return new WaitForSecondsRealtime(0.1f);

			// The 0.1 s wait lets the animator enter FingerDown. The loop then waits until that
			// state has played through once (normalizedTime 1).
			while (!_animator.GetCurrentAnimatorStateInfo(0).IsName("FingerDown") || _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
			{
				yield return new WaitForEndOfFrame();
			}

			if (_targetButton != null)
			{
				Image tButtonImage = _targetButton.GetComponent<Image>();
				tButtonImage.color *= _targetButton.colors.pressedColor;
			}
			if (DrawCircle)
				_circle.SetActive(true);

			yield return new WaitForSecondsRealtime(TimeOnButton);

			if (DrawCircle)
				_circle.SetActive(false);
			if (_targetButton != null)
			{
				_targetButton.GetComponent<Image>().color = _buttonImageNormalColor;
			}

			_animator.SetBool("down", false);

			yield return new WaitForSecondsRealtime(0.1f);

			while (!_animator.GetCurrentAnimatorStateInfo(0).IsName("FingerUp") || _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
			{
				yield return new WaitForEndOfFrame();
			}

			yield return new WaitForSecondsRealtime(1);
		}
	}

	void OnDestroy () 
	{
		// Puts the normal color back in case the object is destroyed mid-tap while the button is
		// tinted.
		if (_targetButton != null && _targetButton.GetComponent<Image>() != null)
		{
			_targetButton.GetComponent<Image>().color = _buttonImageNormalColor;
		}
		StopAllCoroutines();
	}
}
