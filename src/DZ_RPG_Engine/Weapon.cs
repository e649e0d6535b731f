namespace DZ_RPG_Engine
{
    /// <summary>
    /// A one-handed or two-handed weapon or a shield.
    /// </summary>
    public class Weapon : RPGGameObject
    {
        private WeaponType _weaponType;
        private float _damage;
        private float _speed;
        private float _armor;

        public Weapon(WeaponType weaponType, float damage, float speed, float armor)
        {
            _weaponType = weaponType;
            _damage = damage;
            _speed = speed;
            _armor = armor;
        }

        public WeaponType Weapon_Type
        {
            get { return _weaponType; }
        }

        public float Damage
        {
            get { return _damage; }
        }

        /// <summary>
        /// Attack speed, 1 at most; heavier weapons are slower.
        /// </summary>
        public float Speed
        {
            get { return _speed; }
        }

        public float Armor
        {
            get { return _armor; }
        }
    }
}
