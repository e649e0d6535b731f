using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// Anything of the game world: where it stands, how it looks, and who carries it.
    /// </summary>
    public class RPGGameObject
    {
        private Vector3 _position;
        private Quaternion _orientation = Quaternion.identity;
        private int _appearance;
        private HumanCharacter _carredBy;

        public Vector3 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Quaternion Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Index of the look in RPGObjectsAsset's list of its kind.
        /// </summary>
        public int Appearance
        {
            get { return _appearance; }
            set { _appearance = value; }
        }

        /// <summary>
        /// The human whose slots hold this object, null when nobody carries it.
        /// </summary>
        public HumanCharacter CarredBy
        {
            get { return _carredBy; }
            set { _carredBy = value; }
        }
    }
}
