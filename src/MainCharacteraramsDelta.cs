using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// The main character's stats for the comparison bars: Saved as last saved, Current as it is now,
/// with the previewed item and pending upgrades.
/// </summary>
public class MainCharacteraramsDelta : MonoBehaviour
{
    // The bars' maxima.
    private const float MaxStrength = 12.2f;
    private const float MaxArmor = 7;
    private const float MaxStat = 30;

    public float SavedStrength
    {
        get { return Strength(GameData.ReadSave().MainCharacter); }
    }

    public float CurrentStrength
    {
        get { return Strength(GameData.GetGameData().MainCharacter); }
    }

    public float SavedSpeed
    {
        get { return Speed(GameData.ReadSave().MainCharacter); }
    }

    public float CurrentSpeed
    {
        get { return Speed(GameData.GetGameData().MainCharacter); }
    }

    public float SavedArmor
    {
        get { return Armor(GameData.ReadSave().MainCharacter); }
    }

    public float CurrentArmor
    {
        get { return Armor(GameData.GetGameData().MainCharacter); }
    }

    public float SavedHealth
    {
        get { return Mathf.Min(MaxStat, GameData.ReadSave().MainCharacter.MaxHealth); }
    }

    public float CurrentHealth
    {
        get { return Mathf.Min(MaxStat, GameData.GetGameData().MainCharacter.MaxHealth); }
    }

    public float SavedEndurance
    {
        get { return Mathf.Min(MaxStat, GameData.ReadSave().MainCharacter.MaxEndurence); }
    }

    public float CurrentEndurance
    {
        get { return Mathf.Min(MaxStat, GameData.GetGameData().MainCharacter.MaxEndurence); }
    }

    /// <summary>
    /// A fifth of the strength stat plus the damage of the weapons carried.
    /// </summary>
    private static float Strength(HumanCharacter human)
    {
        float strength = human.MaxSterngth / 5;
        foreach (CarredObject carred in human.ClosedOnHuman.AllCarringObjects)
        {
            Weapon weapon = carred.CarredRPGGameObject as Weapon;
            if (weapon != null)
                strength += weapon.Damage;
        }
        return Mathf.Min(MaxStrength, strength);
    }

    /// <summary>
    /// The speed of the slowest weapon or shield carried; 1 with empty hands.
    /// </summary>
    private static float Speed(HumanCharacter human)
    {
        float speed = 1;
        foreach (CarredObject carred in human.ClosedOnHuman.AllCarringObjects)
        {
            Weapon weapon = carred.CarredRPGGameObject as Weapon;
            if (weapon != null)
                speed = Mathf.Min(speed, weapon.Speed);
        }
        return speed;
    }

    private static float Armor(HumanCharacter human)
    {
        float armor = 0;
        foreach (CarredObject carred in human.ClosedOnHuman.AllCarringObjects)
        {
            Weapon weapon = carred.CarredRPGGameObject as Weapon;
            Cloth cloth = carred.CarredRPGGameObject as Cloth;
            if (weapon != null)
                armor += weapon.Armor;
            if (cloth != null)
                armor += cloth.Armor;
        }
        return Mathf.Min(MaxArmor, armor);
    }
}
