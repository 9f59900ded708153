/*
 * Runs one enemy that either rides a vehicle or attacks the player with a rifle, rocket, grenade
 * or mine. setBehaviour picks the type and starts the enemy: health is reset, the weapon visuals
 * and attack settings for that type are chosen, and a coroutine searches for the player. Once a
 * player is found, Update checks the distance each frame. Within range it counts frames through
 * CanFire; each time the count passes fireRate, it triggers the fire animation and, after a short
 * delay, fires a launcher or throws a prefab. TakeDamage updates the health bar and handles death
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemyController : MonoBehaviour
{

    public enum EnemyType { None, EnemyWithCar,EnemyWithGun, EnemyWithMissile, EnemyWithGrenade,EnemyWithMine}

    /// <summary>
    /// ENEMY RIFLEMEN CONTROLLED VARIABLES START HERE...
    /// </summary>
     
    public Animator enemyAnimator;
    public GameObject Enemy;
    public GameObject Player;
    public WeaponLauncher[] weaponLauncher;
    private bool isAlert;

    public int startingHealth = 100;
    public int currentHealth;
    private bool isDead;

    public GameObject enemyCollider;
    public EnemyType selectedType;
    public GameObject enemyPanel;
    public GameObject rifle;
    public GameObject rocket;
    /// <summary>
    /// Selects the weaponLauncher slot for gun and missile enemies, and selects the prefab in Shoot
    /// for grenade (1) and mine (2) enemies.
    /// </summary>
    int weaponLauncherIndex;
    /// <summary>
    /// Distance in world units below which the enemy attacks.
    /// </summary>
    int distanceToAttach;
    /// <summary>
    /// Number of in-range frames between shots; the frame count must exceed it before a shot fires.
    /// </summary>
    int fireRate;
    public GameObject minePrefab;
    public GameObject grenadePrefab;

    public GameObject enemyHandPos;
    /// <summary>
    /// True fires a launcher through goFire; false throws a prefab through Shoot.
    /// </summary>
    bool animationType;

    public Texture[] vehicleTextures;
    public Texture[] enemyTextures;

    /// <summary>
    /// ENEMY RIFLEMEN CONTROLLED VARIABLES END HERE...
    /// </summary>
    /// 

    public void setBehaviour(string type)
    {
        // A name that matches no branch leaves selectedType as it was, and the enemy still starts.
        if (type.Equals("EnemyWithCar"))
            selectedType = EnemyType.EnemyWithCar;
        else if (type.Equals("EnemyWithGun"))
            selectedType = EnemyType.EnemyWithGun;
        else if (type.Equals("EnemyWithMissile"))
            selectedType = EnemyType.EnemyWithMissile;
        else if (type.Equals("EnemyWithGrenade"))
            selectedType = EnemyType.EnemyWithGrenade;
        else if (type.Equals("EnemyWithMine"))
            selectedType = EnemyType.EnemyWithMine;

        StartEnemy();
    }

    void StartEnemy()
    {
        InitializeHealth();
        InitIalizeEnemyBehavior();
        InitializeCarsOrEnemyTextures();
        StartCoroutine(findingPlayer());
    }

    IEnumerator findingPlayer()
    {
        // Waits one second, then polls about once a second for a PlayerController or, failing
        // that, a PlayerCtrl; Update does nothing until one is found.
        yield return new WaitForSeconds(1);
        while (Player == null)
        {
            if (FindObjectOfType<PlayerController>())
            {
                Player = FindObjectOfType<PlayerController>().gameObject;
            }
            else if (FindObjectOfType<PlayerCtrl>())
            {
                Player = FindObjectOfType<PlayerCtrl>().gameObject;
            }
            yield return null;
            yield return new WaitForSeconds(1);
        }
        StopCoroutine(findingPlayer());
    }

    void InitializeCarsOrEnemyTextures()
    {
    }

    public void SetBehavior(string val)
    {
        // Unlike setBehaviour, this maps the letters A to E to types without starting the enemy.
        if (val == "A")
            selectedType = EnemyType.EnemyWithCar;
        else if (val == "B")
             selectedType = EnemyType.EnemyWithGun;
        else if (val == "C")
             selectedType = EnemyType.EnemyWithMissile;
        else if (val == "D")
             selectedType = EnemyType.EnemyWithGrenade;
        else if (val == "E")
             selectedType = EnemyType.EnemyWithMine;
    }

    /// <summary>
    /// ENEMY RIFLEMEN SCRIPTS START HERE
    /// </summary>


    void InitIalizeEnemyBehavior()
    {
        // A car enemy only hides the panel and keeps the default attack values, and Update has no
        // attack branch for it.
        if (selectedType == EnemyType.EnemyWithCar)
        {
            enemyPanel.SetActive(false);
        }
        else if (selectedType == EnemyType.EnemyWithGun)
        {
            enemyPanel.SetActive(true);
            rifle.SetActive(true);
            rocket.SetActive(false);
            weaponLauncherIndex = 0;
            distanceToAttach = 80;
            fireRate = 50;
            animationType = true;
        }
        else if (selectedType == EnemyType.EnemyWithMissile)
        {
            enemyPanel.SetActive(true);
            rifle.SetActive(false);
            rocket.SetActive(true);
            weaponLauncherIndex = 1;
            distanceToAttach = 80;
            fireRate = 50;
            animationType = true;
        }
        else if (selectedType == EnemyType.EnemyWithGrenade)
        {
            enemyPanel.SetActive(true);
            rifle.SetActive(false);
            rocket.SetActive(false);
            // Grenade shares index 1 with missile, but here the index picks the grenade prefab in
            // Shoot rather than a launcher slot.
            weaponLauncherIndex = 1;
            distanceToAttach = 50;
            fireRate = 200;
            animationType = false;
        }
        else if (selectedType == EnemyType.EnemyWithMine)
        {
            enemyPanel.SetActive(true);
            rifle.SetActive(false);
            rocket.SetActive(false);
            weaponLauncherIndex = 2;
            distanceToAttach = 50;
            fireRate = 200;
            animationType = false;
        }
    }

    void InitializeHealth()
    {
        currentHealth = startingHealth;
        // The bar starts full at 1.
        GetComponent<EnemyLocator>().updateBarValue(1);

    }

    void Update()
    {
        if (Player == null)
        {
            return;
        }
        if (selectedType == EnemyType.EnemyWithGun || selectedType == EnemyType.EnemyWithMissile)
        {
            float distance = Vector3.Distance(Player.transform.position, transform.position);
            if (distance < distanceToAttach)
            {
                enemyAnimator.SetBool("FireReady", false);
                enemyAnimator.SetBool("Fire", true);
                CanFire(weaponLauncherIndex);
                Enemy.transform.LookAt(Player.transform);
            }
        }
        if (selectedType == EnemyType.EnemyWithGrenade || selectedType == EnemyType.EnemyWithMine)
        {
            float distance = Vector3.Distance(Player.transform.position, transform.position);
            if (distance < distanceToAttach)
            {
                enemyAnimator.SetBool("FireReady", true);
                CanFire(weaponLauncherIndex);
                Enemy.transform.LookAt(Player.transform);
            }
        }
    }

    void goFire()
    {
        weaponLauncher[indexx].Shoot();
    }

    int canFire = 0;
    public void CanFire(int index)
    {
        // Counts calls rather than time, so the gap between shots depends on frame rate: with
        // fireRate 50, the 51st in-range frame fires and the count restarts.
        canFire++;
        // indexx is read later by goFire or Shoot, when the delayed call runs.
        indexx = index;
        if (canFire > fireRate)
        {
            canFire = 0;
            enemyAnimator.SetTrigger("canFire");
            if (animationType)
            {
                Invoke("goFire", 0.4f);
            }
            else
            {
                Invoke("Shoot", 1.2f);
            }
            
            print("Shoot");
        }
    }

    int indexx;
    int force;
    public void Shoot()
    {
        // Any other index keeps grenadePrefab and whatever force value was set last.
        GameObject grenade = grenadePrefab;
        if (indexx == 1)
        {
            grenade = grenadePrefab;
            force = 250;
        }
        else if (indexx == 2)
        {
            grenade = minePrefab;
            force = 100;
        }
        // Spawns the projectile two units above the hand, rotated like the enemy.
        GameObject _grenade = Instantiate(grenade, new Vector3(enemyHandPos.transform.position.x, enemyHandPos.transform.position.y + 2f, enemyHandPos.transform.position.z), Enemy.transform.localRotation) as GameObject;
        // Stops the projectile from colliding with the enemy that threw it; both objects need a
        // BoxCollider.
        Physics.IgnoreCollision(_grenade.GetComponent<BoxCollider>(), enemyCollider.GetComponent<BoxCollider>());

        // The push scales with the raw offset to the player, so farther targets get harder throws:
        // a player 40 units away with force 250 gives a push of magnitude 10000.
        _grenade.GetComponent<Rigidbody>().AddForce((Player.transform.position - Enemy.transform.position) * force);
    }

    public void TakeDamage(int amount)
    {
        // Damage that arrives after death changes nothing.
        if (!isDead)
        {
            currentHealth -= amount;
            // The fraction is of startingHealth; for example, 70 of 100 gives a bar at 0.7.
            float calculateHealth = currentHealth / (float)startingHealth;
            GetComponent<EnemyLocator>().updateBarValue(calculateHealth);
        }
        // isDead makes the death sound and the health-bar removal happen only once.
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;

            if (Singleton<GameController>.Instance.soundController != null)
            {
                Singleton<GameController>.Instance.soundController.VoiceSound();
            }

            GetComponent<EnemyLocator>().DestroyHealthBar();

        }
    }


}
