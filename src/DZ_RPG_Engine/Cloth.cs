namespace DZ_RPG_Engine
{
    /// <summary>
    /// An armour a human wears in the CLOTHES slot.
    /// </summary>
    public class Cloth : RPGGameObject
    {
        private float _armor;

        public Cloth(float armor)
        {
            _armor = armor;
        }

        public float Armor
        {
            get { return _armor; }
        }
    }
}
