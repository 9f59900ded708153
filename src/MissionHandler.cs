/*
 * Describes missions, each holding levels, as groups of scene objects, and makes a single level or
 * the tutorial active. Awake takes the chosen mission and level from GameController, turning its
 * 1-based numbers into array indexes unless Test keeps the inspector values. StartMission then
 * either enables the tutorial level or switches on the chosen level and switches off the other
 * missions and levels.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
    public string Name;
    public GameObject MissionGame;
    public GameObject ActiveObjects;
    public GameObject DeactiveObjects;
    public Level[] Levels;
}

[System.Serializable]
public class Level
{
    public string Name;
    public GameObject LevelGame;
    public GameObject ActiveObjects;
    public GameObject DeactiveObjects;
}

public class MissionHandler : MonoBehaviour
{
    public bool Test;
    [Header("\tGame Progression")]
    public int MissionNo;
    public int LevelNo;
    public Mission[] Missions;

    public bool Tutorial;
    public GameObject TutorialLevel;
    private UIManager uiManager;

    private void Awake()
    {
        if (Singleton<GameController>.Instance && !Test)
        {
            // Selection 1 becomes index 0, so the numbers here are array positions.
            MissionNo = Singleton<GameController>.Instance.SelectedMission - 1;
            LevelNo = Singleton<GameController>.Instance.SelectedLevel - 1;
        }

        if (FindObjectOfType<UIManager>())
        {
            uiManager = FindObjectOfType<UIManager>();
        }
    }

    public void StartMission()
    {
        // A tutorial takes precedence, and no mission or level objects are changed.
        if (Tutorial)
        {
            ActiveTutorial();
            return;
        }
        ActivatMission(MissionNo, LevelNo);
    }

    void ActiveTutorial()
    {
        if (uiManager == null)
        {
            uiManager = FindObjectOfType<UIManager>();
        }

        // The flag is set before activation, so when activation runs the LevelProperties Awake,
        // that Awake already sees it as a tutorial.
        TutorialLevel.GetComponent<LevelProperties>().setTutorial(true);
        TutorialLevel.SetActive(true);

    }

    void ActivatMission(int msn, int lvl)
    {
        print("Mission NO : " + MissionNo + " Level NO: " + LevelNo);

        // If msn is out of range, every mission is switched off. Inside the chosen mission, the
        // chosen level's LevelGame and ActiveObjects go on and its DeactiveObjects goes off, while
        // every other level has all three switched off. The chosen mission's own DeactiveObjects
        // is left as it was.
        for (int a = 0; a < Missions.Length; ++a)
        {
            if (a == msn)
            {
                for (int b = 0; b < Missions[a].Levels.Length; ++b)
                {
                    if (b == lvl)
                    {
                        Missions[a].MissionGame.SetActive(true);
                        Missions[a].ActiveObjects.SetActive(true);

                        Missions[a].Levels[b].LevelGame.SetActive(true);

                        Missions[a].Levels[b].ActiveObjects.SetActive(true);
                        Missions[a].Levels[b].DeactiveObjects.SetActive(false);

                    }

                    else
                    {
                        Missions[a].Levels[b].LevelGame.SetActive(false);
                        Missions[a].Levels[b].ActiveObjects.SetActive(false);
                        Missions[a].Levels[b].DeactiveObjects.SetActive(false);
                    }
                }
            }

            else
            {
                Missions[a].MissionGame.SetActive(false);
                Missions[a].ActiveObjects.SetActive(false);
                Missions[a].DeactiveObjects.SetActive(false);
            }
        }
    }

    void Update()
    {

    }
}
