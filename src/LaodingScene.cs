/*
 * Loads a scene asynchronously and shows its progress on LoadingBar, and can start loading by
 * itself when enabled. Each load hides the banner ad for the "joyland env" scene and shows it for
 * any other scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

    public class LaodingScene : MonoBehaviour
    {
        public bool OnStart;
        public string LoadSceneName= "MainMenu";

	    public enum MyAds
	        {
		        UnityVideoAds,
		        HeyzapVideoAds,
		        AdmobInterstitial
	        }

        public Image LoadingBar;
        public bool isLoading;
        public bool isAddShowing;
        public MyAds SelectAd;

        private AsyncOperation asop;

        void OnEnable()
        {
            if (OnStart)
            {

                startScene(LoadSceneName,true,"joyland env");
            }
        }
        void Start()
        {
        }

        void Update()
        {

            if (isLoading && asop !=null)
            {
                // AsyncOperation.progress runs from 0 to 1 and waits at 0.9 until activation, so
                // the bar fills to about 0.9 before the scene switches.
                LoadingBar.fillAmount = asop.progress;
                 
                        // isAddShowing is cleared once progress reaches half, so this branch runs
                        // at most once per load.
                        if (asop.progress >= 0.5f && isAddShowing)
                        {
                        isAddShowing = false;

                        
                    }
              
                
            }
        }
   
    public void startScene(string SceneName, bool canAdShow, string AdType)
    {
        print("Loading Scene : " + SceneName);
        LoadSceneName = SceneName;
        isAddShowing = canAdShow;


        asop = SceneManager.LoadSceneAsync(LoadSceneName);
        isLoading = true;

        if(LoadSceneName== "joyland env")
        {
           
            IntegrationManager.Instance.HideBanner();
        }else
        {
          
            IntegrationManager.Instance.ShowBanner();

        }
    }
    }
