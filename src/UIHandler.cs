using UnityEngine;

/// <summary>
/// The main menu's panels and back buttons that the screens switch between.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public GameObject missionSelectionPanel;
    public GameObject vehicleSelectionPanel;
    public GameObject missileScreenUI;
    public GameObject backMissionSelectionBtn;
    public GameObject backVehicleScreenBtn;
    public GameObject backMissileScreenBtn;
    public InAppScreenUI inAppScreen;
}
