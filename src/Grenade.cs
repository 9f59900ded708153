/*
 * On its first collision, damages Player-tagged objects within five units, unless an Enemy-tagged
 * collider is also in range. It then sets off its detached explosion and destroys itself.
 */
using UnityEngine;
    
public class Grenade : MonoBehaviour 
{
	public GameObject explosionObj;

    private float Damage = 10;

    void Start () 
    {
	}

	void OnCollisionEnter()
	{
		Collider[] cool_cols = Physics.OverlapSphere(transform.position, 5);
		
		foreach (Collider col in cool_cols)
		{
            // Any Enemy-tagged collider in range cancels the whole explosion, before anyone
            // takes damage.
            if (col.gameObject.transform.tag.Equals("Enemy"))
            {
                return;
            }
		}
		foreach (Collider col in cool_cols)
		{
			if(col.gameObject.transform.tag.Equals("Player"))
			{
                // The message goes to the root of each Player collider, so a player with several
                // colliders in range receives it several times.
                col.gameObject.transform.root.SendMessage("Damage", Damage, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Detaching first keeps the explosion object alive after the grenade is destroyed.
		explosionObj.gameObject.transform.parent = null;
		explosionObj.GetComponent<Detonator>().enabled = true;
		explosionObj.GetComponent<DetonatorForce>().enabled = true;
		Destroy(gameObject);
		return;	
	}
}
