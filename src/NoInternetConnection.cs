/*
 * Pauses the game behind a dialog while the device reports no network reachability, and restores
 * the earlier time scale once it comes back. The first instance persists across scene loads and
 * later copies destroy themselves.
 */
using UnityEngine;

public class NoInternetConnection : MonoBehaviour {
	public RectTransform nointernetDialog;

	private static NoInternetConnection nointernetConnnection;
	float cachetimescale;
	bool internetDisconnected;
	// Use this for initialization
	void Start () {

		if (nointernetConnnection == null)
		{
			nointernetConnnection = this;
			DontDestroyOnLoad(gameObject);
		}
        else
        {
			Destroy(gameObject);
        }
		
	}

	// Update is called once per frame
	void Update () {
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			// CheckInternetConnection is true when unreachable; the flag keeps this block to one
			// run per outage, so the 0 set below is never cached as the value to restore.
			if (CheckInternetConnection() && !internetDisconnected)
			{
				nointernetDialog.gameObject.SetActive(true);
				cachetimescale = Time.timeScale;
				internetDisconnected = true;

				Time.timeScale = 0;
			}

			if (!CheckInternetConnection() && internetDisconnected && nointernetDialog.gameObject.activeSelf)
			{
				nointernetDialog.gameObject.SetActive(false);
				Time.timeScale = cachetimescale;
				internetDisconnected = false;

			}
		}

	}

	public void Quit_button_click()
	{
		Application.Quit();

	}

	public bool CheckInternetConnection()
	{
		

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
		

		
				// True here means no connection.
				return true;
		

		}
		else
		{
		
				return false;
		

		}
	}


}
