/*
 * Error popup for the reward-ad button, with title and description fetched by key through
 * XLocalization.Get. OnClose destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InAppsAdErrorPanel : MonoBehaviour {

    [SerializeField]
    private Text _errorTitleText;
    [SerializeField]
    private Text _errorDescriptionText;

    private string _description;
    private bool _timer;

    public void SetAdErrorPanel (string title, string description, bool timer = false)
    {
        _errorTitleText.text = XLocalization.Get(title);
        _timer = timer;
        _description = XLocalization.Get(description);
        _errorDescriptionText.text = _description;
    }
    void Start () {
		
	}
	
	
	void Update () {
        // In timer mode the description is rewritten every frame with the time left until
        // InAppsAdReward's BenchmarkTimer. For example, 1 h 5 min 9 s left shows the description
        // followed by 01:05:09. Once that time passes, the last text remains.
        if (_timer && InAppsAdReward.Instance.BenchmarkTimer >= DateTime.Now)
        {
            TimeSpan t = InAppsAdReward.Instance.BenchmarkTimer - DateTime.Now;
            _errorDescriptionText.text = string.Format("{0} {1:00}:{2:00}:{3:00}",_description, t.Hours, t.Minutes, t.Seconds);
        }
    }

    public void OnClose ()
    {
        Destroy(gameObject);
    }
}
