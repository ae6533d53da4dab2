/*
 * Startup scene controller: caps the frame rate at 60, keeps the screen awake, starts ads and the
 * store, then loads build scene 1 after five seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Heyzap;

public class SplashScriptController : MonoBehaviour
{


    public static SplashScriptController instance;



    void Awake() {
        instance = this;
        Application.targetFrameRate = 60;

    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        Soomla.Store.SoomlaStore.Initialize(new PandaAssets());

        // The method is called by its name as a string, so renaming LoadMain breaks this call
        // without a compile error.
        Invoke("LoadMain", 5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LoadMain()
    {
        SceneManager.LoadSceneAsync(1);
    }
}
