/*
 * Animates a text field counting towards the player's current progress. It picks up the target on
 * enable and from GameData.OnRaitingChanged. The shown number is static, so a newly enabled
 * counter resumes from the last value shown rather than from zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class CurrentGloryShower : MonoBehaviour
{
    private int _targetGold;
    
    private static int _currentGold = 0;

    private Text txt;

    private void OnEnable()
    {
        txt = GetComponent<Text>();
        txt.text = _currentGold.ToString();

        _targetGold = GameData.GetGameData().CurrentProgress;

        GameData.OnRaitingChanged += SetGold;
    }

    private void OnDisable()
    {
        GameData.OnRaitingChanged -= SetGold;
    }

    private void SetGold(int gold)
    {
        _targetGold = gold;
    }

    private void FixedUpdate()
    {
        if (_currentGold != _targetGold)
        {
            int delta = _targetGold - _currentGold;
            // Each fixed step covers twice the fixed timestep's share of the gap, truncated. At
            // 0.02 s a gap of 1000 moves 40; once the step truncates to 0 (a gap under 25), the
            // value jumps straight to the target.
            int ad = (int)(delta * Time.fixedDeltaTime * 2);
            if (ad == 0)
            {
                ad = delta;
            }

            _currentGold += ad;

            txt.text = _currentGold.ToString();
        }
    }
}
