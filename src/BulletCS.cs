using UnityEngine;


//
// BulletCS.cs: Simple self-destroying bullet projectiles fired by GunCS.
//
// Used with the GunCS class, this script controls the behavior of bullet
// objects fired by a gun. When the bullets are instantiated
// by the gun, a brief life time is set. When this lifetime runs out, the
// bullet is automatically destroyed by the class.
//

// This attribute places the script in the Component menu
[AddComponentMenu("ControlFreak-Demos-CS/BulletCS")]
public class BulletCS : MonoBehaviour
{
    // The lifetime of this bullet
    public float maxLifetime = 5.0f;
    /// <summary>
    /// Damage this bullet deals to a player fighter. Start replaces it by level, and it stays 0.05
    /// for any level outside 1 to 10.
    /// </summary>
    private float health = 0.05f;

    // The gun instance that fired this bullet, if any
    private GunCS gun;

    // The current lifetime of the bullet
    private float lifetime;

    // The hit effect
    public GameObject HitEffect;


    private void Start()
    {
        int levelCounter = GameController.Instance.SelectedLevel;

        // Per-level damage to the player. For example, level 5 deals 2.1 per hit and level 10
        // deals 6.0.
        switch (levelCounter)
        {
            case 1:
           
                health = 0.85f;
                break;
            case 2:
           
                health = 0.9f;
                break;
            case 3:
           
                health = 0.95f;
                break;
            case 4:
              
                health = 0.9f;
                break;
            case 5:
         
                health = 2.1f;
                break;
            case 6:
               
                health = 3.0f;

                break;
            case 7:
               
                health = 3.0f;

                break;
            case 8:
              
                health = 4.0f;

                break;
            case 9:
                
                health = 5.0f;

                break;
            case 10:
                
                health = 6.0f;

                break;

        }
    }
    //
    // Method: Init
    // Desc: Initializes the bullet. This resets life time, and saves a pointer
    // to the GunCS object that instantiated the bullet.
    //
    public void Init(GunCS gun)
    {
        this.gun = gun;
        lifetime = 0.0f;
    }


    //
    // Method: FixedUpdate
    // Desc: Automatically called by the game engine every set physics time
    // interval. The life time of the bullet is increased, and if
    // it has exceeded a defined maximum, the bullet is destroyed.
    //
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so lifetime counts scaled game
        // seconds. Init resets it to zero.
        if ((lifetime += Time.deltaTime) > maxLifetime)
        {
            Destroy(gameObject);
        }
    }

    //
    // Method: OnTriggerEnter
    // Desc: This method defines behaviour for when the bullet collides against
    // the environment
    //


	void OnTriggerEnter(Collider objectHit)
    {
        // Triggers named Player or Detected let the bullet pass. Any other trigger destroys it.
        if (objectHit.name == "Player" || objectHit.name == "Detected")
			return;
		Destroy (this.gameObject);
    }

    void OnCollisionEnter(Collision Other)
    {
        // The first contact point is read before the tag checks, so the hit effect always spawns
        // where the bullet struck.
        ContactPoint contactPoint = Other.contacts[0];
        // Bullets tagged PBullet hurt enemies and bullets tagged EBullet hurt player fighters. Any
        // other pairing only spawns the effect.
        if (Other.gameObject.tag == "Enemy" && gameObject.tag == "PBullet")
        {
            Other.gameObject.SendMessage("Damage", 10);
            if (Other.gameObject.transform.root.gameObject.GetComponent <EnemyController>())
            {
                Other.gameObject.transform.root.gameObject.GetComponent<EnemyController>().TakeDamage(1);
            }
        }
        else if (Other.gameObject.tag == "FighterPlayer" && gameObject.tag == "EBullet")
        {
            print("PlayerDamage Fighter : by Ebullets");
            if(Other.gameObject.GetComponent<PlayerCtrl>())
            {
                Other.gameObject.GetComponent<PlayerCtrl>().Damage(health);

            }
        }
        if (HitEffect)
        {
            GameObject CreatedHit = (GameObject)Instantiate(HitEffect, contactPoint.point, Quaternion.identity);
            CreatedHit.name = "BulletEffect";
            Destroy(CreatedHit, 1f);

        }
        // The bullet is removed on every collision, whether or not it dealt damage.
        Destroy(gameObject);
    }
}
