/*
 * Shows a rotating spinner while a purchase runs. StartSpin reveals the spinner and starts a
 * coroutine. InAppsManager's OnEndPurchase event calls EndSpin, which stops the coroutine and
 * hides the spinner. The subscription is removed on destroy.
 */
using System.Collections;
using UnityEngine;

public class InAppsLoadingSpinner : MonoBehaviour
{
    [SerializeField]
    private Transform _spinner;

    private Coroutine _spinCoroutine;

    void Start()
    {
        InAppsManager.Instance.OnEndPurchase += EndSpin;
    }
    void OnDestroy()
    {
        InAppsManager.Instance.OnEndPurchase -= EndSpin;
    }

    public void StartSpin()
    {
        _spinner.gameObject.SetActive(true);
        _spinCoroutine = StartCoroutine(Spin());
    }
    public void EndSpin()
    {
        // The null check lets EndSpin run even when no spin was started.
        if (_spinCoroutine != null)
        {
            StopCoroutine(_spinCoroutine);
            _spinCoroutine = null;
        }
        _spinner.gameObject.SetActive(false);
    }

    IEnumerator Spin()
    {
        while (true)
        {
            // Turns 30 degrees every 0.1 s, about 300 degrees per second, in visible steps rather
            // than smoothly.
            _spinner.Rotate(Vector3.back, 30f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
