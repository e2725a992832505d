/*
 * Drives the level selection menu. Awake reads the unlocked level count from the PlayerPrefs key
 * "levels", which defaults to 1, and hides the lock child of each unlocked entry. Load_selected
 * accepts only unlocked indices; it saves the choice, sets LevelManager.levelNo, hides the banner
 * and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public Transform [] levels;
    public Sprite [] unlockedLevels;
    public Transform loading;
    public AudioClip click;
    
    private int currentlevel;
    private GameObject previous;
    private GameObject current;
    private int totalunlockedlevels;
    private AsyncOperation asyncOperation;

    // Use this for initialization
    void Awake ()
    {
        AudioListener.volume = 1;
        totalunlockedlevels = PlayerPrefs.GetInt("levels", 1);
        CheckLocked(totalunlockedlevels);
    }
    void Start()
    {
        adstest.Instance.ShowAdmobInterstitial();
    }
    // Update is called once per frame
    void Update () {
		
	}

    public void Load_selected(int currentlevel)
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        
        // Indices are zero-based, so with 3 unlocked levels indices 0 to 2 load and 3 is ignored.
        if(totalunlockedlevels > currentlevel)
        {
            this.currentlevel = currentlevel;
            PlayerPrefs.SetInt("selectedLevel", this.currentlevel);
            // levelNo changes only while its current value is below 5, although the saved
            // selection changes either way.
            if(LevelManager.levelNo <5)
            LevelManager.levelNo = this.currentlevel;
            adstest.Instance.HideBannerAd();
        
            SceneManager.LoadScene("LoadingScene");
        }
       
    }

    public void Load_back_button()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        SceneManager.LoadScene(0);
    }

    private void CheckLocked(int unlockedlevels)
    {
        // levels must have at least as many entries as the stored unlocked count.
        for (int i = 0; i < unlockedlevels;i++)
        {
            levels[i].GetChild(0).gameObject.SetActive(false);
        }
    }
}
