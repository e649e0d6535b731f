using BattleGenerator;
using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// The death match panel: each difficulty 1 to 3 has its bet and more, stronger enemies. A win
/// pays twice the bet and the frags; the bet is taken either way.
/// </summary>
public class DeathMatchSettings : MonoBehaviour
{
    private static int _currentBet;

    [SerializeField]
    private int[] _bets = { 50, 150, 400 };

    public static int CurrentBet
    {
        get { return _currentBet; }
        set { _currentBet = value; }
    }

    public void StartDeathMatch(int difficulty)
    {
        difficulty = Mathf.Clamp(difficulty, 1, 3);
        _currentBet = _bets[difficulty - 1];
        HumanCharacter[] wariors = new HumanCharacter[difficulty + 2];
        wariors[0] = GameData.GetGameData().MainCharacter;
        for (int i = 1; i < wariors.Length; i++)
            wariors[i] = TournamentAdapterStatic.CreateBot(2 * difficulty - 1, 1 + i % 2);

        BattleResultHandler handler = new BattleResultHandler(10 * difficulty, 2 * _currentBet, difficulty, 0);
        StaticBattleGenerator.StartBattle(new BattleSPDeathMatch((int)Scene.Arena, handler, wariors));
    }
}
