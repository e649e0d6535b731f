using System.Collections.Generic;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// What a human carries, one object a slot.
    /// </summary>
    public class CarringSlots
    {
        private HumanCharacter _owner;
        private List<CarredObject> _allCarringObjects = new List<CarredObject>();

        public CarringSlots(HumanCharacter owner)
        {
            _owner = owner;
        }

        public List<CarredObject> AllCarringObjects
        {
            get { return _allCarringObjects; }
        }

        /// <summary>
        /// What the slot holds, null when it is empty.
        /// </summary>
        public RPGGameObject ObjectIn(CarringType slot)
        {
            foreach (CarredObject carred in _allCarringObjects)
            {
                if (carred.Slot == slot)
                    return carred.CarredRPGGameObject;
            }
            return null;
        }

        /// <summary>
        /// Puts the object into the slot if the slot takes its kind, replacing what the slot held.
        /// A two-handed weapon frees both hands; a one-handed weapon or a shield frees the two-hand
        /// slot.
        /// </summary>
        public bool TryCarryObject(CarringType slot, RPGGameObject obj)
        {
            if (!Fits(slot, obj))
            {
                return false;
            }

            Release(slot);
            if (slot == CarringType.TWO_HANDS)
            {
                Release(CarringType.RIGHT_HAND);
                Release(CarringType.LEFT_HAND);
            }
            else if (slot != CarringType.CLOTHES)
            {
                Release(CarringType.TWO_HANDS);
            }

            _allCarringObjects.Add(new CarredObject(slot, obj));
            obj.CarredBy = _owner;
            return true;
        }

        private static bool Fits(CarringType slot, RPGGameObject obj)
        {
            Weapon weapon = obj as Weapon;
            switch (slot)
            {
                case CarringType.CLOTHES:
                    return obj is Cloth;
                case CarringType.RIGHT_HAND:
                    return weapon != null && weapon.Weapon_Type == WeaponType.One_Handed;
                case CarringType.LEFT_HAND:
                    return weapon != null && weapon.Weapon_Type == WeaponType.Shield;
                default:
                    return weapon != null && weapon.Weapon_Type == WeaponType.Two_Handed;
            }
        }

        private void Release(CarringType slot)
        {
            for (int i = _allCarringObjects.Count - 1; i >= 0; i--)
            {
                if (_allCarringObjects[i].Slot == slot)
                {
                    _allCarringObjects[i].CarredRPGGameObject.CarredBy = null;
                    _allCarringObjects.RemoveAt(i);
                }
            }
        }
    }
}
