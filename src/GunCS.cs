using UnityEngine;


//
// GunCS: This script controls the weapon selection, triggers, and
// firing of weapons
//

// This attribute places the script in the Component menu
[AddComponentMenu("ControlFreak-Demos-CS/GunCS")]
public class GunCS : MonoBehaviour
{
    public bool isGansgter;
    // GameObjects
    //   - Assets for various elements of the gun
    public ParticleSystem shotParticles;
    public AudioClip shotSound;
    public AudioClip emptySound;
    public AudioClip reloadSound;

    // Tracking variables
    public bool isFiring;

    // Spewing Controls
    public float shotInterval = 0.175f;
    private float lastShotTime = 0.0f;

    // FireControls
    public bool unlimitedAmmo = false;
    public int bulletCapacity = 40;
    public int bulletCount = 40;
    public Transform projectileOrigin;
    public BulletCS bulletPrefab;


    // Weapon Selection
    public GameObject CurrentWeapon;

    private AudioSource audioSource;

    /// <summary>
    /// These values override whatever the inspector sets, so each gun starts with 12 rounds, a
    /// capacity of 25 and 10 bombs.
    /// </summary>
    void Start()
    {
        
        audioSource = GetComponent<AudioSource>() as AudioSource;
        unlimitedAmmo = false;
        bulletCapacity = 25;
        bulletCount = 12;
        BombCapacity = 10;
        isFiring = false;

    }

    /// <summary>
    /// Only a change from released to pressed fires at once. While the trigger stays held,
    /// FixedUpdate keeps firing.
    /// </summary>
    public void SetTriggerState(bool fire)
    {
        if (fire != isFiring)
        {
            isFiring = fire;
            if (fire)
            {
                FireBullet();
            }
        }
    }

    // Perform this every set physics interval
    void FixedUpdate()
    {
        // This runs every physics step, but FireBullet's interval check limits it to one shot per
        // shotInterval. The F key works as a keyboard trigger.
        if (isFiring || Input.GetKey(KeyCode.F))
            FireBullet();
    }

    public void setAimToTarget(Transform target)
    {
        Vector3 forward = target.position - projectileOrigin.position;
        Quaternion fireRotation = Quaternion.LookRotation(forward);
        // Eases toward the target instead of snapping. At 50 frames a second each call turns
        // through about a fifth of the remaining angle.
        projectileOrigin.rotation = Quaternion.Slerp(projectileOrigin.rotation, fireRotation, Time.deltaTime * 10f);
    }


    [System.Serializable]
    public class MyWeaponSystem
    {
        public string _Name;
        public GameObject Weapon;
        public bool _UnlimitedFire;
        public int _BulletCapacity = 40;
        public float _LastShootTime;
        public float _ShootInterval;
        public int _BulletCount = 10;
        public BulletCS _BulletPrefab;
        public ParticleSystem _ShotParticles;
        public AudioClip _ShotSound;
        public AudioClip _EmptySound;
        public AudioClip _ReloadSound;
    }

    public MyWeaponSystem[] Weapons;
    /// <summary>
    /// Copies the chosen entry's settings and shows its weapon. Every other entry's Weapon is
    /// hidden, so each entry needs one. An index outside the array hides all weapons and keeps the
    /// current settings.
    /// </summary>
    public void SelectWeapon(int index)
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (i == index)
            {
                //set the settings
                if (Weapons[index]._BulletPrefab)
                {
                    bulletPrefab = Weapons[index]._BulletPrefab;
                }
                unlimitedAmmo = Weapons[index]._UnlimitedFire;
                bulletCapacity = Weapons[index]._BulletCapacity;
                bulletCount = Weapons[index]._BulletCount;
                if (Weapons[index]._EmptySound)
                    emptySound = Weapons[index]._EmptySound;

                lastShotTime = Weapons[index]._LastShootTime;
                shotInterval = Weapons[index]._ShootInterval;

                if (Weapons[index]._ReloadSound)
                {
                    reloadSound = Weapons[index]._ReloadSound;
                }
                if (Weapons[index]._ShotParticles)
                {
                    shotParticles = Weapons[index]._ShotParticles;
                    // Bullets spawn from the particle system's transform, so they leave from the
                    // spot where the muzzle flash plays.
                    projectileOrigin = Weapons[index]._ShotParticles.gameObject.transform;
                }
                if (Weapons[index]._ShotSound)
                    shotSound = Weapons[index]._ShotSound;

                if (Weapons[index].Weapon)
                {
                    CurrentWeapon = Weapons[i].Weapon;
                    CurrentWeapon.SetActive(true);

                }

            }
            else
            {
                Weapons[i].Weapon.SetActive(false);
            }
        }
    }
    // Reload Gun
    public void Reload()
    {
        // Capacity is the magazine size, and a reload fills the magazine up to it.
        if (bulletCapacity >= bulletCount)
        {

            bulletCount = bulletCount;
        }
        else if (bulletCapacity > 0)
        {
            bulletCount = bulletCapacity;
        }

        // This final assignment sets the loaded count. For example, a capacity of 25 with 12
        // loaded gives 25 loaded.
        bulletCount = bulletCapacity;


        //Play Reload Sound
        if (audioSource != null && reloadSound != null)
        {
            audioSource.loop = false;
            audioSource.PlayOneShot(reloadSound);
        }

    }
    public void shoot(bool s)
    {
        isFiring = s;
    }
    // Fire a bullet
    public void FireBullet()
    {
        // The shot time is stamped even when the gun is empty, so the empty click also repeats at
        // most once per interval.
        if (Time.time - lastShotTime >= shotInterval)
        {
            lastShotTime = Time.time;

            // If we have enough ammo for a bullet, fire one
            if (unlimitedAmmo || bulletCount > 0)
            {
                // First, play the gun particle system animation, if it is set
                if (shotParticles != null)
                    shotParticles.Play();

                // If both the projectile origin and the prefab are set, spawn
                // a bullet projectile at the muzzle with already initialized values.
                if (projectileOrigin != null && bulletPrefab != null)
                {


                    BulletCS b = (BulletCS)Instantiate(bulletPrefab, projectileOrigin.position, projectileOrigin.rotation);
                    // Only the instance name changes here. The tag from the prefab still decides
                    // whom the bullet damages.
                    b.name = "PBullet";
                    if (b != null)
                        b.Init(this);
                }

                if (!unlimitedAmmo)
                    bulletCount--;

                // If the audio source is set, play the shooting audio clip
                if (audioSource != null && shotSound != null)
                {
                    audioSource.loop = false;
                    audioSource.PlayOneShot(shotSound);
                }
            }

            // Otherwise, play a "no ammo" sound when the gun is out
            else
            {
                if (audioSource != null && emptySound != null)
                {
                    audioSource.loop = false;
                    audioSource.PlayOneShot(emptySound);
                }

            }
        }
    }

    /// <summary>
    /// Minimum time between bomb throws, in scaled seconds.
    /// </summary>
    private float bombInterval = 1f;
    private float lastBombInterval = 0.0f;

    public int BombCapacity = 10;
    public GameObject BombPrefab;
    public AudioClip bombThrowSound;
    public float bombThrowSpeed = 50;
    public Transform CoasterCar;

    public void FireBomb()
    {
        if (Time.time - lastBombInterval >= bombInterval)
        {
            lastBombInterval = Time.time;

            // If we have enough bombs, throw one
            if (BombCapacity > 0)
            {
                // A bomb is used up even when no origin or prefab is set and nothing spawns.
                BombCapacity--;

                // If both the projectile origin and the prefab are set, spawn
                // a bomb at the muzzle.
                if (projectileOrigin != null && BombPrefab != null)
                {
                    var bomb = Instantiate(BombPrefab, projectileOrigin.position, projectileOrigin.rotation) as GameObject;

                    Vector3 forward = CoasterCar.position;
                }

                // If the audio source is set, play the bomb throw audio clip
                if (audioSource != null && bombThrowSound != null)
                {
                    audioSource.loop = false;
                    audioSource.PlayOneShot(bombThrowSound);
                }
            }

            // Otherwise, play a "no ammo" sound when the gun is out
            else
            {
                if (audioSource != null && emptySound != null)
                {
                    audioSource.loop = false;
                    audioSource.PlayOneShot(emptySound);
                }

            }
        }
    }
}
