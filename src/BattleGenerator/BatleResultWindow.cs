using UnityEngine;
using UnityEngine.UI;

namespace BattleGenerator
{
    /// <summary>
    /// Only the win/lose panels are switched by ShowResult; the text fields are not touched here.
    /// Menu leads to the main menu, and Next, shown after a story battle, to the next stage.
    /// </summary>
    public class BatleResultWindow : MonoBehaviour
    {
        [SerializeField]
        private GameObject _panelWin;
        [SerializeField]
        private GameObject _panelLose;
        [SerializeField]
        private Text _enemies;
        [SerializeField]
        private Text _goldPerFrag;
        [SerializeField]
        private Text _gloryPerFrag;
        [SerializeField]
        private Text _allGold;
        [SerializeField]
        private Text _allGlory;

        [SerializeField]
        private GameObject _btnMenu;
        [SerializeField]
        private GameObject _btnRestart;
        [SerializeField]
        private GameObject _btnNext;

        void Start()
        {
            ShowResult(StaticBattleGenerator.LastResult);
            _btnMenu.GetComponent<Button>().onClick.AddListener(() => SceneSwitcher.SwitchScene(Scene.MainMenu));
            _btnNext.SetActive(StaticBattleGenerator.LastResult.StartParams is BattleSPCommandMatch);
            _btnNext.GetComponent<Button>().onClick.AddListener(TournamentAdapterStatic.StartCurrentBattle);
        }

        void Update()
        {

        }

        public void ShowResult(BattleResult result)
        {
            // Exactly one of the two panels is active, chosen by whether the player survived.
            _panelWin.SetActive(result.IsPlayerAlive);
            _panelLose.SetActive(!result.IsPlayerAlive);
        }
    }
}
