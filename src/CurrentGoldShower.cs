/*
 * Animates every enabled gold label towards the player's current gold, which arrives through
 * GameData.OnGoldChanged. The shown value and the list of labels are static, so all labels display
 * the same number and it carries over between enables. Frozen pauses the animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CurrentGoldShower : MonoBehaviour
{
    private int _targetGold;
    
    /// <summary>
    /// -1 means nothing has been shown yet, so the first label enabled starts at the saved gold
    /// with no count-up.
    /// </summary>
    private static int _currentGold = -1;
    private static List<Text> _textes = new List<Text>();

    public static bool Frozen;

    private void OnEnable()
    {
        _textes.Add(GetComponent<Text>());
        if (_currentGold < 0)
        {
            _currentGold = GameData.GetGameData().CurrentGold;
        }
        UpdateTextFields(_currentGold);

        _targetGold = GameData.GetGameData().CurrentGold;

        GameData.OnGoldChanged += SetGold;
    }
    private void OnDisable()
    {
        GameData.OnGoldChanged -= SetGold;
        _textes.Remove(GetComponent<Text>());
    }
    private void SetGold(int gold)
    {
        _targetGold = gold;
    }

    private void FixedUpdate()
    {
        // Every enabled instance advances the shared value in its own FixedUpdate, so two labels
        // move it two steps per tick. The step rule is the same as in CurrentGloryShower.
        if (_currentGold != _targetGold && !Frozen)
        {
            int delta = _targetGold - _currentGold;
            int ad = (int)(delta * Time.fixedDeltaTime * 2);
            if (ad == 0)
            {
                ad = delta;
            }

            _currentGold += ad;
            UpdateTextFields(_currentGold);
            
        }
    }
    private void UpdateTextFields(int vol)
    {
        foreach (var text in _textes)
        {
            text.text = vol.ToString();
        }
    }
}
