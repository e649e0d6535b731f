/*
 * Serves the item data behind every cloth, weapon and shield. Instance loads the asset once from
 * Resources and caches it. GetCloth and GetWeapon then build a fresh RPG object from the entry at
 * an index and stamp that index as its Appearance, so saves can rebuild items from the type and
 * look alone.
 */
using System;
using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// The looks and data of every cloth, weapon and shield; an object's Appearance is its index
    /// in the list of its kind.
    /// </summary>
    public class RPGObjectsAsset : ScriptableObject
    {
        private static RPGObjectsAsset _instance;

        [SerializeField]
        private ObjectData[] _clothes = new ObjectData[0];
        [SerializeField]
        private ObjectData[] _oneHanded = new ObjectData[0];
        [SerializeField]
        private ObjectData[] _twoHanded = new ObjectData[0];
        [SerializeField]
        private ObjectData[] _shields = new ObjectData[0];

        public static RPGObjectsAsset Instance
        {
            get
            {
                // When no asset named RPGObjectsAsset exists in Resources, an empty instance is
                // created. All its lists then have length 0, so GetWeaponsCount returns 0 and any
                // index lookup throws.
                if (_instance == null)
                {
                    _instance = Resources.Load<RPGObjectsAsset>("RPGObjectsAsset");
                    if (_instance == null) _instance = CreateInstance<RPGObjectsAsset>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The inspector fills these values per entry; a cloth reads only Armor.
        /// </summary>
        [Serializable]
        public struct ObjectData
        {
            [SerializeField]
            private float _damage;
            [SerializeField]
            private float _speed;
            [SerializeField]
            private float _armor;

            public float Damage
            {
                get { return _damage; }
            }

            public float Speed
            {
                get { return _speed; }
            }

            public float Armor
            {
                get { return _armor; }
            }
        }

        public ObjectData[] Clothes
        {
            get { return _clothes; }
        }

        /// <summary>
        /// A new cloth each call, so every bought or worn item is its own object.
        /// </summary>
        public Cloth GetCloth(int index)
        {
            Cloth cloth = new Cloth(_clothes[index].Armor);
            cloth.Appearance = index;
            return cloth;
        }

        public Weapon GetWeapon(int index, WeaponType weaponType)
        {
            // The index must lie within the chosen list, or the array access throws
            // IndexOutOfRangeException.
            ObjectData data = WeaponsOf(weaponType)[index];
            Weapon weapon = new Weapon(weaponType, data.Damage, data.Speed, data.Armor);
            weapon.Appearance = index;
            return weapon;
        }

        public int GetWeaponsCount(WeaponType weaponType)
        {
            return WeaponsOf(weaponType).Length;
        }

        /// <summary>
        /// Any type other than One_Handed and Two_Handed, which here means Shield, reads the
        /// shields list.
        /// </summary>
        private ObjectData[] WeaponsOf(WeaponType weaponType)
        {
            switch (weaponType)
            {
                case WeaponType.One_Handed:
                    return _oneHanded;
                case WeaponType.Two_Handed:
                    return _twoHanded;
                default:
                    return _shields;
            }
        }
    }
}
