/*
 * Runs the in-level HUD: gameplay code hands it door and pick actions to expose as buttons, and it
 * handles pause and resume through dialogs and Time.timeScale. It shows the success or failure
 * screen with its message and sound, and loads scenes for restart, next level and main menu; the
 * static gameOver flag is set by either end screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Serializable so the message text can be set in the Inspector on the two UIManager fields below.
/// </summary>
[Serializable]
public class GameOverMessageProperties
{
    public string Message;

}
public class UIManager : MonoBehaviour
{
    public Button doorButton;
    public Button pickButton;
    public Button nextButton;
    public TextMeshProUGUI missionHelper;
    UnityAction doorActionListener;
    UnityAction pickActionListener;
    AudioSource audiosource;

    public RectTransform gamePauseDialog;
    public RectTransform gameOverDialog;
    public RectTransform gameOverDialogImage;
    public Sprite gameoverImage;

    public Canvas gameControls;

    public AudioClip buttonClick;
    public AudioClip missionFailed;
    public AudioClip missionComplete;


    public TextMeshProUGUI gameoverMessage;

    public GameOverMessageProperties gameOvermessage;
    public GameOverMessageProperties gameCompletemessage;

    GameOverMessageProperties gmp;
    public static bool gameOver;
    /// <summary>
    /// Searches the scene on every access rather than caching, so it returns whichever UIManager is
    /// loaded, or null if none.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            return FindObjectOfType<UIManager>();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        adstest.Instance.HideBannerAd();
        Time.timeScale = 1;
        // Each button gets one fixed listener that calls whatever action is stored at click time,
        // so actions can be swapped later without adding listeners.
        doorButton.onClick.AddListener(() => Door_button_Handler());
        pickButton.onClick.AddListener(() => Pick_button_Handler());
        audiosource = GetComponent<AudioSource>();
        // Static, so without this reset it would keep the previous level's value after a scene
        // load.
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Stores the action the door button will run and shows or hides the button; a visible button
    /// with a null action does nothing when clicked.
    /// </summary>
    public void Door_function_Handler(UnityAction doorAction, bool activate)
    {
        doorActionListener = doorAction;
        doorButton.gameObject.SetActive(activate);
    }

    public void Pickable_function_Handler(UnityAction pickAction, bool activate)
    {
        pickActionListener = pickAction;
        pickButton.gameObject.SetActive(activate);
    }

    public void Door_button_Handler()
    {
        if(doorActionListener != null)
        {
            doorActionListener();
        }

    }

    public void Pick_button_Handler()
    {
        if (pickActionListener != null)
        {
            pickActionListener();
        }
        // The button is hidden after each press whether or not an action was stored.
        pickButton.gameObject.SetActive(false);
    }

    public void ShowMissionHelp(string message)
    {
        missionHelper.SetText(message);
    }
    public void DisableCanvas()
    {
        gameControls.gameObject.SetActive(false);
    }

    public void PauseDialogButton()
    {
        audiosource.PlayOneShot(buttonClick);
        gamePauseDialog.gameObject.SetActive(true);
        gameControls.gameObject.SetActive(false);
        StartCoroutine(adstest.Instance.Show_unity_videoAd());
        adstest.Instance.ShowAdmobBanner();
        Time.timeScale = 0;
    }

    public void Resume_button_click()
    {
        audiosource.PlayOneShot(buttonClick);
        adstest.Instance.HideBannerAd();
        gamePauseDialog.gameObject.SetActive(false);
        gameControls.gameObject.SetActive(true);
        Time.timeScale = 1f;

    }

    public void GameCompleteDialog()
    {
        gameOver = true;
        gmp = gameCompletemessage;
        gameOverDialog.gameObject.SetActive(true);
        gameoverMessage.SetText(gmp.Message);
        DisableControls();
        audiosource.PlayOneShot(missionComplete);
        adstest.Instance.ShowAdmobInterstitial();


        // Scenes past build index 5 get no next button; e.g. index 6 hides it, index 5 keeps it.
        if (SceneManager.GetActiveScene().buildIndex > 5)
        {
            nextButton.gameObject.SetActive(false);
        }
    }

    public void GameFailedDialog()
    {
        gameOver = true;
        gmp = gameOvermessage;
        adstest.Instance.ShowChartBoost();
        gameOverDialog.gameObject.SetActive(true);
        gameoverMessage.SetText(gmp.Message);
        gameOverDialogImage.GetComponent<Image>().sprite = gameoverImage;
        nextButton.gameObject.SetActive(false);
    }

    public void RestartButton()
    {
        audiosource.PlayOneShot(buttonClick);
        adstest.Instance.Show_Applovin_interstitial();
        SceneManager.LoadScene("LoadingScene");
    }
    public void NextButton()
    {
        audiosource.PlayOneShot(buttonClick);
      adstest.Instance.Show_Applovin_interstitial();


        // GetInt returns 0 when the key is missing, so a fresh save passes the check and then
        // stores 1 + 1 = 2; a stored 4 becomes 5, and 5 or more is left unchanged.
        if (PlayerPrefs.GetInt("levels") < 5)
        {
            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels", 1) + 1);
        }
      
        // timeScale is global across scenes, so it is set back to 1 before loading.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
    public void MainMenuButton()
    {
        audiosource.PlayOneShot(buttonClick);
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void DisableControls()
    {
        gameControls.gameObject.SetActive(false);
    }

    public void GameOverSound()
    {
        audiosource.PlayOneShot(missionFailed);
    }
}
