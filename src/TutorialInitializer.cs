using AdapterRPGtoTPC;
using BattleGenerator;
using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// The tutorial arena's guide: when the arena was loaded without a tutorial battle (as
/// TutorialRestarter loads it), the tutorial becomes the current battle before anything starts.
/// The player's kill ends it won, the player's death lost.
/// </summary>
public class TutorialInitializer : MonoBehaviour
{
    void Awake()
    {
        if (!(StaticBattleGenerator.CurrentBattleParams is BattleTutorial))
            StaticBattleGenerator.CurrentBattleParams = new BattleTutorial();
    }

    void Start()
    {
        HumanAdapter.OnKillingHum += OnHumKilling;
    }

    void OnDestroy()
    {
        HumanAdapter.OnKillingHum -= OnHumKilling;
    }

    void OnHumKilling(HumanCharacter source, HumanCharacter hum)
    {
        if (!hum.ControlledByPlayer && !source.ControlledByPlayer)
            return;
        HumanAdapter.OnKillingHum -= OnHumKilling;
        StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, !hum.ControlledByPlayer, hum.ControlledByPlayer ? 0 : 1));
    }
}
