namespace DZ_RPG_Engine
{
    /// <summary>
    /// One filled slot of a human: the slot and the object it holds.
    /// </summary>
    public class CarredObject
    {
        private CarringType _slot;
        private RPGGameObject _carredRPGGameObject;

        public CarredObject(CarringType slot, RPGGameObject carredRPGGameObject)
        {
            _slot = slot;
            _carredRPGGameObject = carredRPGGameObject;
        }

        public CarringType Slot
        {
            get { return _slot; }
        }

        public RPGGameObject CarredRPGGameObject
        {
            get { return _carredRPGGameObject; }
        }
    }
}
