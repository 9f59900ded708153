/*
 * A message box whose button runs the action string given to setPopUp and then destroys its own
 * object. The number after an action's prefix indexes a price array on the scene's
 * VehicleSelection or MissileScreenUI, and that price is taken from the saved cash.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box. Its button does the action and closes it: "Vehicle_N" buys hero N, "MissilePackN"
/// buys missile pack N, "StoreButton" opens the in-app store.
/// </summary>
public class PopUp : MonoBehaviour
{
    public Text titleText;
    public Text messageText;
    public Text buttonText;
    string action;

    public void setPopUp(string title, string message, string buttonLabel, string action)
    {
        titleText.text = title;
        messageText.text = message;
        buttonText.text = buttonLabel;
        this.action = action;
    }

    public void ButtonPressed()
    {
        if (action.StartsWith("Vehicle_"))
        {
            // For "Vehicle_2" the index is 2; with the menu's prices {0, 500, 1000, 1500, 2000}
            // this takes 1000 from TotalCash and stores 0 under HeroBuy_2, then redraws the hero
            // screen and the top bar.
            int index = int.Parse(action.Substring("Vehicle_".Length));
            VehicleSelection vehicleSelection = FindObjectOfType<VehicleSelection>();
            PlayerPrefs.SetInt("TotalCash", Constants.GetTotalCash() - vehicleSelection.vehiclePrice_val[index]);
            PlayerPrefs.SetInt("HeroBuy_" + index, 0);
            vehicleSelection.VehicleUI();
            vehicleSelection.TotalCoinsUI();
            FindObjectOfType<TopBarUI>().TotalCashUI();
        }
        else if (action.StartsWith("MissilePack"))
        {
            int index = int.Parse(action.Substring("MissilePack".Length));
            PlayerPrefs.SetInt("TotalCash", Constants.GetTotalCash() - FindObjectOfType<MissileScreenUI>().missilePackList[index]);
            // Owned packs are counted per index, starting from 0 when the key is unset, so a first
            // MissilePack1 purchase stores 1.
            PlayerPrefs.SetInt("MissilePack" + index, PlayerPrefs.GetInt("MissilePack" + index) + 1);
        }
        else if (action == "StoreButton")
        {
            InAppScreenUI store = FindObjectOfType<UIHandler>().inAppScreen;
            store.gameObject.SetActive(true);
            store.backBtn.SetActive(true);
            store.cam.SetActive(false);
        }
        // All three branches, and an action matching none of them, end by destroying the box.
        ClosePressed();
    }

    public void ClosePressed()
    {
        Destroy(gameObject);
    }
}
