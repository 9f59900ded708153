/*
 * Runs the missile pack screen. Each pack button plays a click and compares its price in
 * missilePackList (indices 0 to 2) with total cash. It then opens a popup under parent: either a
 * confirmation carrying the action MissilePack0 to MissilePack2, or a not-enough-cash prompt
 * pointing to the store. Back and Play both go through waitforSound, which plays a click and then
 * either fades back to the vehicle selection panel or starts loading the GamePlay scene
 * asynchronously. While that load runs, Update mirrors its progress onto the scrollbar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissileScreenUI : MonoBehaviour {
    public GameObject loadingUI;
    private UIHandler uiHandler;
    public GameObject popUp;
    public GameObject parent;
    public int[] missilePackList;
    public Scrollbar progressSlider;
    AsyncOperation ap;

    // Use this for initialization
    void Start () {
        uiHandler = UIHandler.FindObjectOfType<UIHandler>();
    }
    public void BackBtn()
    {
        StartCoroutine(waitforSound(1));
    }
    public void PlayBtn()
    {
        StartCoroutine(waitforSound(2));
    }
    public void MissilePack()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }


        // A price equal to the cash total counts as affordable.
        if (missilePackList[0] <= Constants.GetTotalCash())
        {
            GameObject confirmation = Instantiate(popUp);
            confirmation.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "MissilePack0");
            // Passing false keeps the popup's own layout values relative to the new parent instead
            // of preserving its world position.
            confirmation.transform.SetParent(parent.transform, false);
        }
        else
        {
            GameObject notEnough = Instantiate(popUp);
            notEnough.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
            notEnough.transform.SetParent(parent.transform, false);
        }
    }
    public void MissilePack2()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        if (missilePackList[1] <= Constants.GetTotalCash())
        {
            GameObject confirmation = Instantiate(popUp);
            confirmation.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "MissilePack1");
            confirmation.transform.SetParent(parent.transform, false);
        }
        else
        {
            GameObject notEnough = Instantiate(popUp);
            notEnough.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
            notEnough.transform.SetParent(parent.transform, false);
        }
    }
    public void MissilePack3()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        if (missilePackList[2] <= Constants.GetTotalCash())
        {
            GameObject confirmation = Instantiate(popUp);
            confirmation.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "MissilePack2");
            confirmation.transform.SetParent(parent.transform, false);
        }
        else
        {
            GameObject notEnough = Instantiate(popUp);
            notEnough.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
            notEnough.transform.SetParent(parent.transform, false);
        }
    }

    void Update()
    {
        // ap is set only on the Play path, so the bar moves only once loading has begun.
        if (ap != null)
        {
            progressSlider.size = ap.progress;

        }
    }

    IEnumerator waitforSound(int id)
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // The short wait lets the click start before the screen changes.
        yield return new WaitForSeconds(0.05f);
        switch (id)
        {
            case 1:
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    // The fade starts from alpha 0, and the panel switch waits for the time
                    // BeginFade returns.
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0;
                    float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                    yield return new WaitForSeconds(fadeTime);
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                }

                // Without a sound controller the fade is skipped and the panels switch at once.
                uiHandler.missileScreenUI.SetActive(false);
                uiHandler.vehicleSelectionPanel.SetActive(true);
                uiHandler.backMissileScreenBtn.SetActive(false);
                uiHandler.backVehicleScreenBtn.SetActive(true);
                Resources.UnloadUnusedAssets();
                break;
            case 2:

                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.StopMusic();
                }

				loadingUI.SetActive(true);
				// Keeping the operation in ap lets Update show its progress.
				ap = SceneManager.LoadSceneAsync("GamePlay");
				IntegrationManager.Instance.ShowAdmobInterstetials();
			    IntegrationManager.Instance.HideBanner();
                Resources.UnloadUnusedAssets();
                break;

        }

    }
}
