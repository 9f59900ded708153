/*
 * Handles impacts against the object this is on. On an Enemy it spawns spark and impact effects,
 * deals damageValue through the enemy root's EnemyHealth and plays a random hit sound. Once that
 * health reaches zero, it also spawns a blast and destroys the enemy root. On VehiclePlayer or
 * NormalPeople it only shows an impact effect and plays a sound.
 */
using UnityEngine;

public class DamageEffectManager : MonoBehaviour
{
	public GameObject sparkEffect;
	public GameObject Effect;
	public GameObject BlastEffect;
    public float damageValue = 25;
	public AudioClip[] HitSounds;
	public AudioSource aSource;
	private Rigidbody rb;
	private NavMeshAgent navagent;



	// Use this for initialization
	void Start ()
	{


		// The audio source comes from the hierarchy root when the root has one; otherwise aSource
		// keeps whatever it was given in the inspector.
		if(transform.root.GetComponent<AudioSource>())
		{
			aSource = transform.root.GetComponent<AudioSource>();
		}
	}
	
	void OnCollisionEnter(Collision Other) {
		ContactPoint contactPoint = Other.contacts[0];
		if (Other.gameObject.tag == "Enemy") {
            GameObject createdSpark = (GameObject)Instantiate(sparkEffect, contactPoint.point, sparkEffect.transform.rotation);
            Destroy(createdSpark, 0.5f);
            rb = Other.transform.root.GetComponent<Rigidbody>();
            Other.gameObject.transform.root.GetComponent<EnemyHealth>().TakeDamage(damageValue);
			GameObject bulletDecal = (GameObject) Instantiate(Effect, contactPoint.point, Quaternion.identity);
			aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
			// Remaining health is read from the root's EnemyHealth, the one that took the damage.
			if (Other.transform.root.GetComponent<EnemyHealth>().RemainingHealth() <= 0) {
				GameObject blastdecal = (GameObject) Instantiate(BlastEffect, contactPoint.point, BlastEffect.transform.rotation);
				// Destroying the root removes the whole enemy hierarchy after 0.12 seconds, and
				// the spark's lifetime is cut from 0.5 to 0.2 seconds.
				Destroy(Other.transform.root.gameObject, 0.12f);
				Destroy(blastdecal, 0.5f);
                Destroy(createdSpark, 0.2f);
            }
			Destroy(bulletDecal, 2f);
		}

		if (Other.gameObject.tag == "VehiclePlayer") {
			GameObject bulletDecal = (GameObject) Instantiate(Effect, contactPoint.point, Quaternion.identity);

            aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
			
			Destroy(bulletDecal, 2f);
		}

		if(Other.gameObject.tag == "NormalPeople")
		{
			GameObject bulletDecal = (GameObject) Instantiate(Effect, contactPoint.point, Quaternion.identity);
			// For NormalPeople, a missing source is looked up on this object or its parents before
			// the sound plays.
			if(aSource == null)
			{
				aSource = GetComponentInParent<AudioSource>();
			}
			aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
			
			Destroy(bulletDecal, 2f);
		}

	
	}

	/// <summary>
	/// Freezes every position and rotation axis of rb, the enemy root body last stored by
	/// OnCollisionEnter, then resumes navagent if one is set.
	/// </summary>
	void RigidbodyMakeCnstaints()
	{
		rb.constraints= RigidbodyConstraints.FreezePositionX |RigidbodyConstraints.FreezePositionY |RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ;
		rb.useGravity = true;
		if(navagent)
		{
			navagent.Resume();
		}
	}


}
