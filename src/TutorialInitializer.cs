using BattleGenerator;
using UnityEngine;

/// <summary>
/// The tutorial arena's guide: when the arena was loaded without a tutorial battle (as
/// TutorialRestarter loads it), the tutorial becomes the current battle before anything starts.
/// </summary>
public class TutorialInitializer : MonoBehaviour
{
    void Awake()
    {
        if (!(StaticBattleGenerator.CurrentBattleParams is BattleTutorial))
            StaticBattleGenerator.CurrentBattleParams = new BattleTutorial();
    }
}
