// Stand-ins for the player and weapon classes of the game's first-person kit (outside code, not
// rebuilt here): only the members that src/ calls. Nothing is shot.
using System.Collections;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints;
}

public class PlayerWeapons : MonoBehaviour
{
    public static PlayerWeapons instance;
    public WeaponBehavior CurrentWeaponBehaviorComponent;

    void Awake()
    {
        instance = this;
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public int ammo;
    public int bulletsLeft;

    public IEnumerator AutoShot()
    {
        Debug.Log("AutoShot started");
        yield break;
    }
}
