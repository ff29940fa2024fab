// Small working replacement of the outside flight-combat kit, written from the game's scripts that
// call it: only the members they use. Flying, shooting and AI are not part of it.
using UnityEngine;

/// <summary>
/// Death handling of a plane; the kit's damage system calls OnDead with the object that made the kill.
/// </summary>
public class FlightOnDead : MonoBehaviour
{
    public virtual void OnDead(GameObject killer)
    {
        Destroy(gameObject);
    }
}

public class DamageManager : MonoBehaviour
{
    public int HP = 100;
    public int HPmax = 100;
}

public class PlayerController : MonoBehaviour
{
    public bool Active = true;
}

/// <summary>
/// Marks the player's plane.
/// </summary>
public class PlayerManager : MonoBehaviour { }

public class AIController : MonoBehaviour { }

public class Weapon
{
    public int Ammo = 30;
    public float ReloadingProcess;
    public bool InfinityAmmo;
}

public class WeaponController : MonoBehaviour
{
    public Weapon[] WeaponLists = new Weapon[0];
    public int CurrentWeapon;
}

public class FlightSystem : MonoBehaviour
{
    public bool Victory;

    public void Game_Victory()
    {
        Victory = true;
    }
}
