/*
 * Trigger handler on the player. Inside a CarPicker zone it turns car pickup on in PlayerInputCtrl
 * and turns it off again on exit. An EndPoint completes the level through UIManager. Any collider
 * with CircleRings adds its points to the score, plays the pickup sound and is hidden so it counts
 * once.
 */
using UnityEngine;

public class Detection : MonoBehaviour
{
    public PlayerInputCtrl inputCTRL;
    public AudioClip PickUpSound;

    void OnEnable()
    {
        inputCTRL = FindObjectOfType<PlayerInputCtrl>();
    }

    void OnTriggerEnter(Collider Coll )
	{
		if(Coll.gameObject.tag == "CarPicker")
		{

            inputCTRL.CarPicker(true);
		}


		if(Coll.gameObject.tag == "EndPoint")
		{
			UIManager uico = FindObjectOfType<UIManager>();
			uico.LevelComplete();
			Coll.gameObject.SetActive(false);
		}

		CircleRings ring = Coll.gameObject.GetComponent<CircleRings>();
		if(ring)
		{
			Singleton<GameController>.Instance.scoreManager.AddScore(ring.RingPointsCounter);
			Singleton<GameController>.Instance.soundController.audioOthers.PlayOneShot(PickUpSound);
			Coll.gameObject.SetActive(false);
		}
	}

	void OnTriggerExit(Collider Coll )
	{
        if (Coll.gameObject.tag == "CarPicker" && inputCTRL)
		{
			inputCTRL.CarPicker(false);
		}

	}
}
