/*
 * Shows the in-app store. On start it logs the screen and fills the three price labels with
 * localised prices for cp_1 to cp_3. Its buttons forward purchases by product ID, or close the
 * store and turn cam back on.
 */
using UnityEngine;
using UnityEngine.UI;
using Exceed;

public class InAppScreenUI : MonoBehaviour {

	public GameObject backBtn;
    public GameObject cam;
	public Text[] pricetxt;

	void Start ()
    {
        IntegrationManager.Instance.LogScreen("InAppScreenUI Screen");
        SetServerValues();
    }

    private void SetServerValues()
    {
		// An empty price leaves the label's existing text in place.
		if(IntegrationManager.Instance.getLocalizePrice("cp_1")!=string.Empty)
		{
			pricetxt[0].text = IntegrationManager.Instance.getLocalizePrice("cp_1");
		}

		if(IntegrationManager.Instance.getLocalizePrice("cp_2")!=string.Empty)
		{
			pricetxt[1].text = IntegrationManager.Instance.getLocalizePrice("cp_2");
		}

		if(IntegrationManager.Instance.getLocalizePrice("cp_3")!=string.Empty)
		{
			pricetxt[2].text = IntegrationManager.Instance.getLocalizePrice("cp_3");
		}
    }

    public void BackBtn()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        this.gameObject.SetActive(false);
        backBtn.SetActive(false);
        // cam is turned back on as the store closes, so that view returns behind it.
        cam.SetActive(true);

    }
    public void PurchaseConsumable(string InAppID)
    {
        IntegrationManager.Instance.Purchase_Consumable(InAppID);
    }
}
