/*
 * Shows the current level's message letter by letter, one character every 0.02 seconds, and then
 * loads scene 2 in the background with activation held back. Once progress reaches 0.9, the OK
 * button appears, and Button_OK lets the scene activate. Awake resets timeScale to 1 so the delays
 * run even if the previous scene paused time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class LoadingOperation : MonoBehaviour
{
    public Button ok_button;
    private AsyncOperation asyncOperation;
    public string [] messages;
    public TextMeshProUGUI textmeshproUI;

    int currentLevel;

    void Awake()
    {
        Time.timeScale = 1;
        currentLevel = LevelManager.levelNo;
        StartCoroutine(ShowText());
    }
    // Use this for initialization
    void Start () {
        adstest.Instance.ShowAdmobInterstitial();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private IEnumerator LoadLevelasync()
    {
        asyncOperation = SceneManager.LoadSceneAsync(2);
        asyncOperation.allowSceneActivation = false;

        while (!asyncOperation.isDone)
        {
            // With activation held back, Unity stops progress at 0.9 and isDone stays false, so
            // this loop runs until OK is pressed.
            if(asyncOperation.progress >= 0.9f)
            {
                ok_button.gameObject.SetActive(true);
            }
            yield return null;
        }
    }

    private IEnumerator ShowText()
    {
        int currentIndex = 0;
        textmeshproUI.text = string.Empty;

        string currentMessage = messages[currentLevel];

        while(currentMessage.Length>currentIndex)
        {
            yield return new WaitForSeconds(0.02f);
            textmeshproUI.text += currentMessage[currentIndex];
            currentIndex++;
        }
        StartCoroutine(LoadLevelasync());
    }

    public void Button_OK()
    {
        asyncOperation.allowSceneActivation = true;
    }
}
