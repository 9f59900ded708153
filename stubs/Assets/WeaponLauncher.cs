// Stand-in for the weapon asset's launcher: Shoot spawns its projectile prefab at the launcher's pose.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
    public GameObject Missile;

    public void Shoot()
    {
        Instantiate(Missile, transform.position, transform.rotation);
    }
}
