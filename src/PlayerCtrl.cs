/*
 * Runs a character's skin, health, melee colliders and Animator parameters, and passes weapon
 * choice and firing to GunCS. Damage lowers health, updates an Image and a parent EnemyLocator
 * bar, and calls PlayerDead once health reaches zero. PlayerDead plays the Death trigger, runs
 * Dead after one second to report the level as failed, and destroys the object after two. The
 * movement methods set CombatType or MeleeType according to the Animator's CombatMode bool, which
 * ChangePlayerMode toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCtrl : MonoBehaviour

{
    public Material[] playerSkin;
    public SkinnedMeshRenderer body;

    bool isDead;
    public Image HealthBarImage;
    UIManager uiManager;
    EnemyLocator HealthBar;
    /// <summary>
    /// Health is read as a share of 100, so 75 gives a bar fill of 0.75.
    /// </summary>
    public float totalHealth = 100f;

    public GunCS gun;

    //hands collider
    public SphereCollider RightHandCollider;
    public SphereCollider LeftHandCollider;

    // feet Collider
    public SphereCollider RightFootCollider;
    public SphereCollider LeftFootCollider;


    // Animator Attributes
    public int ShootTypeIndex;
    public int WalkTypeIndex;
    public int RunTypeIndex;

    public Animator myAnim;
    public bool CombatMode;



    // Use this for initialization
    void Start()
    {
        myAnim = GetComponent<Animator>();
        HealthBar = GetComponentInParent<EnemyLocator>();

        // The limb colliders start off, and only the animation event handlers below switch them on
        // for a strike.
        RightHandCollider.enabled = false;
        LeftHandCollider.enabled = false;
        LeftFootCollider.enabled = false;
        RightFootCollider.enabled = false;
        uiManager = FindObjectOfType<UIManager>();

        // PlayerPrefs.GetInt returns 0 for a key that is missing. So with SelectedVehicle 2 and no
        // HeroBuy_2 key, the skin is playerSkin[2]; outside 0–4, or with the pref set to a nonzero
        // value, the material is left unchanged.
        if(Singleton<GameController>.Instance.SelectedVehicle == 0 && PlayerPrefs.GetInt("HeroBuy_0") == 0 ){
            body.material = playerSkin[0];
        }
        else if(Singleton<GameController>.Instance.SelectedVehicle == 1 && PlayerPrefs.GetInt("HeroBuy_1") == 0 ){
            body.material = playerSkin[1];
        }
        else if(Singleton<GameController>.Instance.SelectedVehicle == 2 && PlayerPrefs.GetInt("HeroBuy_2") == 0 ){
            body.material = playerSkin[2];
        }
        else if(Singleton<GameController>.Instance.SelectedVehicle == 3 && PlayerPrefs.GetInt("HeroBuy_3") == 0 ){
            body.material = playerSkin[3];
        }
        else if(Singleton<GameController>.Instance.SelectedVehicle == 4 && PlayerPrefs.GetInt("HeroBuy_4") == 0 ){
            body.material = playerSkin[4];
        }
    }

    public bool getDeathInfo()
    {
        return isDead;
    }

    public void Damage(float dmg)
    {

        if (!isDead)
        {
            // Health may go negative here, for example 10 minus 25 gives -15, before the death
            // branch sets it to 0.
            totalHealth -= dmg;
            if (HealthBarImage != null)
            {
                HealthBarImage.fillAmount = totalHealth / 100f;
            }

        }

        // isDead makes the death happen once, and later hits do not start it again.
        if (totalHealth <= 0 && !isDead)
        {
            totalHealth = 0;
            isDead = true;
            PlayerDead();


            if (HealthBar)
            {
                HealthBar.DestroyHealthBar();

            }


        }

        float x = totalHealth / 100f;
        if (HealthBar)
        {
            HealthBar.updateBarValue(x);
        }


    }


    // Update is called once per frame

    void Update()
    {

    }

    // Call by Animation Event to deactive the collider

    public void PunchRightEventDisable()
    {
        print("Punch Right Disable");
        RightHandCollider.enabled = false;
    }

    // Call By Animation Event to active Collider

    public void PunchRightEventActive()
    {
        print("Punch Right Active");
        RightHandCollider.enabled = true;
    }

    // Call by Animation Event to deactive the collider

    public void PunchLeftEventDisable()
    {
        print("Punch Left Disable");
        LeftHandCollider.enabled = false;
    }

    // Call By Animation Event to active Collider

    public void PunchLeftEventActive()
    {
        print("Punch Left Active");
        LeftHandCollider.enabled = true;
    }

  


    /// <summary>
    /// The kick handlers work like the punch ones: a foot collider stays enabled until its matching
    /// Disable event runs.
    /// </summary>
    public void KickLeftEventActive()
    {
        LeftFootCollider.enabled = true;
    }

    public void KickLeftEventDisable()
    {
        LeftFootCollider.enabled = false;
    }

    public void KickRightEventActive()
    {
        RightFootCollider.enabled = true;
    }

    public void KickRightEventDisable()
    {
        RightFootCollider.enabled = false;
    }

    public void BatEventActive()
    {
    }

    public void BatEventDisactive()
    {
    }


    public void evade()
    {
        myAnim.SetTrigger("Evading");
    }

    /// <summary>
    /// This removes the character without the Death animation or the level-failed report.
    /// </summary>
    public void Detach()
    {
        if (myAnim)
        {
            myAnim.Rebind();
        }
        
        if (HealthBar)
        {
            HealthBar.DestroyHealthBar();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Dead runs only when there is an Animator, and at one second it comes before the two-second
    /// destroy, so LevelFailed is reached first.
    /// </summary>
    public void PlayerDead()
    {

        if (myAnim)
        {
            myAnim.Rebind();
            myAnim.SetTrigger("Death");
            Invoke("Dead", 1);
        }

        UIManager ref_uiManager = FindObjectOfType<UIManager>();

        Destroy(gameObject, 2f);
    }

    // Animator performing function


    public void StartIdle(float currentSpeed)
    {

        // The guards clear Evading only when CombatType was nonzero or Melee was true, rather than
        // on every idle call.
        if (myAnim.GetBool("CombatMode"))
        {
            if (myAnim.GetFloat("CombatType") != 0)
            {
                myAnim.SetFloat("CombatType", 0);
                myAnim.ResetTrigger("Evading");
            }

            if (myAnim.GetFloat("IdleType") != ShootTypeIndex)
            {
                myAnim.SetFloat("IdleType", ShootTypeIndex);
            }

        }

        else
        {
            if (myAnim.GetFloat("MeleeType") != currentSpeed)
            {
                myAnim.SetFloat("MeleeType", currentSpeed);
            }

            if (myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", false);
                myAnim.ResetTrigger("Evading");
            }

        }
    }

    public void StartWalking(float currentSpeed)
    {
        if (myAnim.GetBool("CombatMode"))
        {
            // CombatType is 1 while walking, 2 while running and 3 while shooting, and StartIdle
            // sets it back to 0.
            myAnim.SetFloat("CombatType", 1);
            myAnim.SetFloat("WalkType", ShootTypeIndex);
        }
        else
        {
            myAnim.SetFloat("MeleeType", currentSpeed);

            if (!myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", true);
            }
        }
    }

    public void StartRunning(float currentSpeed)
    {

        if (myAnim.GetBool("CombatMode"))
        {
            myAnim.SetFloat("CombatType", 2);
            myAnim.SetFloat("RunType", ShootTypeIndex);
        }
        else
        {
            myAnim.SetFloat("MeleeType", currentSpeed);

            if (!myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", true);
            }

        }

    }

    /// <summary>
    /// index drives the Animator's ShootType, while w selects the gun and becomes ShootTypeIndex.
    /// </summary>
    public void SwitchMyWeapon(int index, int w)
    {
        myAnim.SetFloat("ShootType", index);
        gun.SelectWeapon(w);
        ShootTypeIndex = w;
    }

    public void shoot(bool shoot)
    {
        if (shoot)
        {
            myAnim.SetFloat("CombatType", 3);
        }

        else
        {
            myAnim.SetFloat("CombatType", ShootTypeIndex);
        }

        // With ShootTypeIndex 0 the animation changes, but the gun is never told to fire.
        if (ShootTypeIndex > 0)
        {
            gun.shoot(shoot);
        }

    }

    public void ChangePlayerMode(int index, int w)
    {
        CombatMode = !CombatMode;

        ShootTypeIndex = w;

        // Rebind resets the Animator before the mode bools are set again, so no earlier state
        // remains.
        myAnim.Rebind();

        myAnim.SetBool("CombatMode", CombatMode);
        if (CombatMode)
        {
            myAnim.SetFloat("ShootType", index);
            gun.SelectWeapon(ShootTypeIndex);
            myAnim.SetBool("IdleCombat", true);
            myAnim.SetBool("IdleMelee", false);

        }

        else
        {

            myAnim.SetBool("IdleMelee", true);
            myAnim.SetBool("IdleCombat", false);
            // In melee mode the gun is given 5, and ShootTypeIndex still keeps w from above.
            gun.SelectWeapon(5);
        }

    }

    public bool getPlayerMode()
    {
        return CombatMode;
    }

    /// <summary>
    /// Reapplies the idle bools for the current mode without toggling it.
    /// </summary>
    public void ChangeMode()
    {
        if (CombatMode)
        {
            myAnim.SetBool("IdleCombat", true);
            myAnim.SetBool("IdleMelee", false);
        }
        else
        {

            myAnim.SetBool("IdleMelee", true);
            myAnim.SetBool("IdleCombat", false);
        }

    }

    public void punch(bool p)
    {
        myAnim.SetBool("Punch", p);

    }


    public void kick(bool k)
    {
        myAnim.SetBool("Kick", k);
    }


    public void Dead()
    {
        isDead = true;
        StopAllCoroutines();
        Singleton<GameController>.Instance.ref_InGameController.LevelFailed();
    }

}
