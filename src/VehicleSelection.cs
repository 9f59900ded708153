/*
 * Drives a vehicle selection screen. Arrow buttons cycle one visible vehicle at a time and show
 * its matching stats object and price. Whether the vehicle is owned or locked decides if the race
 * button or the buy button and lock image appear. Ownership lives in the PlayerPrefs keys
 * HeroBuy_0 to HeroBuy_4, where 0 means owned and 1 means locked. Each browse step records the
 * shown index as the selected vehicle. Buying opens a confirmation or not-enough-cash popup, and
 * the back or play buttons fade out before switching panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    UIHandler uiHandler;
    public GameObject parent;

    [HideInInspector]
    public int ArrowCounter;

    public GameObject BuyBtn, price_txt, raceBtn, lockImg;
    public GameObject popUp;
    public int[] vehiclePrice_val;
    public GameObject[] vehicleStatsList;
    public GameObject[] vehicleList;
    public Text totalcoin_txt;

    void Start()
    {
        // Starts at index 0; the calls below set stats and buy or race UI for this index, but
        // vehicleList objects are not toggled here.
        ArrowCounter = 0;
        uiHandler = FindObjectOfType<UIHandler>();

        InitVehicle();
        VehicleUI();
        TotalCoinsUI();
        VehicleStats();
    }


    public void TotalCoinsUI()
    {
        totalcoin_txt.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
    }
    void InitVehicle()
    {
        // Seeds ownership only when none of the five keys exist, so later saves are never
        // overwritten; vehicle 0 starts owned (0) and vehicles 1 to 4 start locked (1).
        if (!PlayerPrefs.HasKey("HeroBuy_" + 0) &&
           !PlayerPrefs.HasKey("HeroBuy_" + 1) &&
            !PlayerPrefs.HasKey("HeroBuy_" + 2) &&
            !PlayerPrefs.HasKey("HeroBuy_" + 3) &&
            !PlayerPrefs.HasKey("HeroBuy_" + 4)
            )
        {
            PlayerPrefs.SetInt("HeroBuy_" + 0, 0);
            PlayerPrefs.SetInt("HeroBuy_" + 1, 1);
            PlayerPrefs.SetInt("HeroBuy_" + 2, 1);
            PlayerPrefs.SetInt("HeroBuy_" + 3, 1);
            PlayerPrefs.SetInt("HeroBuy_" + 4, 1);

        }

    }

    public void LeftArrowPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // Wraps left: with 5 vehicles and ArrowCounter 0, it becomes 5 and the decrement below
        // gives 4, the last vehicle.
        if (ArrowCounter == 0)
        {
            ArrowCounter = vehicleList.Length;
        }

        // Hides every vehicle before showing the new one, so only one stays active.
        for (int i = 0; i < vehicleList.Length; i++)
        {
            vehicleList[i].SetActive(false);
        }
        ArrowCounter--;
        vehicleList[ArrowCounter].SetActive(true);
        VehicleStats();
        VehiclePriceUI();
    }

    public void RightArrowPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // Wraps right: with 5 vehicles and ArrowCounter 4, it becomes -1 and the increment below
        // gives 0.
        if (ArrowCounter == vehicleList.Length - 1)
        {
            ArrowCounter = -1;
        }

        for (int i = 0; i < vehicleList.Length; i++)
        {
            vehicleList[i].SetActive(false);
        }
        ArrowCounter++;
        vehicleList[ArrowCounter].SetActive(true);
        VehicleStats();
        VehiclePriceUI();
    }

    public void VehicleUI()
    {
        // A stored 0 means owned, so racing is offered; a missing key also reads as 0 through
        // GetInt's default and counts as owned.
        if (PlayerPrefs.GetInt("HeroBuy_" + ArrowCounter) == 0)
        {
            BuyBtn.SetActive(false);
            raceBtn.SetActive(true);
            lockImg.SetActive(false);
        }
        else
        {
            BuyBtn.SetActive(true);
            lockImg.SetActive(true);
            raceBtn.SetActive(false);
        }
    }


    /* Set vehicle stats AS per vehicle*/
    public void VehicleStats()
    {
        // Deactivates all stat panels, then activates the one at ArrowCounter, so vehicleStatsList
        // needs an entry for each vehicle index.
        for (int i = 0; i < vehicleStatsList.Length; i++)
        {
            vehicleStatsList[i].SetActive(false);
        }
        vehicleStatsList[ArrowCounter].SetActive(true);
    }


    /* Set vehicle Price AS per vehicle*/
    public void VehiclePriceUI()
    {
        price_txt.GetComponent<Text>().text = vehiclePrice_val[ArrowCounter].ToString();
        print("Hero Price " + vehiclePrice_val[ArrowCounter]);
        VehicleUI();
        VehicleStats();
        // Persists the shown index as the selected vehicle in PlayerPrefs and on GameController on
        // every arrow press, even when that vehicle is still locked.
        PlayerPrefs.SetInt("SelectedVehicle", ArrowCounter);
        Singleton<GameController>.Instance.SelectedVehicle = ArrowCounter;
        print("SelectedVehicle " + PlayerPrefs.GetInt("SelectedVehicle"));

    }

    public void VehiclePurchasedPressed()
    {
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }

        int selVehIndex = ArrowCounter;
        // Only a locked vehicle (value 1) can be bought; pressing buy on an owned vehicle does
        // nothing.
        if (PlayerPrefs.GetInt("HeroBuy_" + selVehIndex) == 1)
        {
            /*If Player has cash to buy vehicle*/
            if (vehiclePrice_val[selVehIndex] <= Constants.GetTotalCash())
            {
                GameObject confirmationPopUp = Instantiate(popUp) as GameObject;
                // The last argument tags the popup with the vehicle index, e.g. Vehicle_3; this
                // method itself neither charges cash nor changes HeroBuy_ keys.
                confirmationPopUp.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "Vehicle_"
                    + selVehIndex);
                // Passing false keeps the popup's local layout under the parent instead of
                // preserving its world position.
                confirmationPopUp.transform.SetParent(parent.transform, false);
            }
            else
            {
                GameObject notEnoughCashPopUp = Instantiate(popUp) as GameObject;
                notEnoughCashPopUp.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Go to store to buy cash.", "Store", "StoreButton");
                notEnoughCashPopUp.transform.SetParent(parent.transform, false);
            }
        }
    }




    public void BackBtnPressed()
    {
        // Id 1 routes to the mission selection panel in waitforSound.
        StartCoroutine(waitforSound(1));
    }
    public void PlayBtnPressed()
    {
        StartCoroutine(waitforSound(2));
        // These calls run right away, before the fade finishes, because the coroutine returns
        // control at its first wait.
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.LogEvent("RobotSelection Play Button", "Click", "True");
            IntegrationManager.Instance.HideBanner();
        }
    }
    /// <summary>
    /// Shared exit path: plays the click, waits briefly, fades if a sound controller exists, then
    /// swaps panels by id; ids other than 1 and 2 do nothing after the wait.
    /// </summary>
    IEnumerator waitforSound(int id)
    {
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        /* waiting to get sound with a delay */
        yield return new WaitForSeconds(0.05f);
        switch (id)
        {
            case 1:
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0;
   
                    // BeginFade returns the fade's duration, so the coroutine waits that long
                    // before disabling Fading and switching panels.
                    float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                    yield return new WaitForSeconds(fadeTime);
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                }
                uiHandler.vehicleSelectionPanel.SetActive(false);
                uiHandler.missionSelectionPanel.SetActive(true);
                uiHandler.backVehicleScreenBtn.SetActive(false);
                uiHandler.backMissionSelectionBtn.SetActive(true);
                // Frees assets no longer referenced after the panel switch.
                Resources.UnloadUnusedAssets();
                break;
            case 2:
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0;
   
                    float fadeTime2 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                    yield return new WaitForSeconds(fadeTime2);
                    Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                }
                uiHandler.vehicleSelectionPanel.SetActive(false);
                // Play leads to the missile screen rather than mission selection, with its
                // matching back button enabled.
                uiHandler.missileScreenUI.SetActive(true);
                uiHandler.backVehicleScreenBtn.SetActive(false);
                uiHandler.backMissileScreenBtn.SetActive(true);
                Resources.UnloadUnusedAssets();
                break;

        }
    }
}
