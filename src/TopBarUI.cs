/*
 * Shows the saved total cash in a label at Start and on each TotalCashUI call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarUI : MonoBehaviour
{
    public Text totalCashText;

    void Start()
    {
        TotalCashUI();
    }

    public void TotalCashUI()
    {
        totalCashText.text = Constants.GetTotalCash().ToString();
    }
}
