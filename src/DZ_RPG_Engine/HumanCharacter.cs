using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// A fighter: the player's character or a bot, with its stats, side, AI skills and what it
    /// carries.
    /// </summary>
    public class HumanCharacter : RPGGameObject
    {
        private float _maxHealth;
        private float _maxSterngth = 10;
        private float _maxEndurence = 10;
        private float _currentHealth;
        private float _currentEndurence;
        private int _fractionMask;
        private int _aiLevelMask;
        private bool _controlledByPlayer;
        private CarringSlots _closedOnHuman;

        public HumanCharacter(Vector3 position, Quaternion orientation, float maxHealth, float weight)
        {
            Position = position;
            Orientation = orientation;
            _maxHealth = maxHealth;
            _currentHealth = maxHealth;
            _currentEndurence = _maxEndurence;
            _closedOnHuman = new CarringSlots(this);
        }

        public float MaxHealth
        {
            get { return _maxHealth; }
            set { _maxHealth = value; }
        }

        public float MaxSterngth
        {
            get { return _maxSterngth; }
            set { _maxSterngth = value; }
        }

        public float MaxEndurence
        {
            get { return _maxEndurence; }
            set { _maxEndurence = value; }
        }

        public float CurrentHealth
        {
            get { return _currentHealth; }
            set { _currentHealth = value; }
        }

        public float CurrentEndurence
        {
            get { return _currentEndurence; }
            set { _currentEndurence = value; }
        }

        /// <summary>
        /// The side it fights for; the player's side is 1.
        /// </summary>
        public int FractionMask
        {
            get { return _fractionMask; }
            set { _fractionMask = value; }
        }

        /// <summary>
        /// Bit flags of what the AI may do: block 1, dodge 2, power attack 4, kick 8.
        /// </summary>
        public int AILevelMask
        {
            get { return _aiLevelMask; }
            set { _aiLevelMask = value; }
        }

        public bool ControlledByPlayer
        {
            get { return _controlledByPlayer; }
            set { _controlledByPlayer = value; }
        }

        public CarringSlots ClosedOnHuman
        {
            get { return _closedOnHuman; }
        }
    }
}
