/*
 * Runs one timed level's UI flow. Start shows only the mission panel, StartTimer reveals the game
 * UI and sets StartGame, and Update then counts timeLeft down each frame until it drops below zero
 * and calls LevelFailed. LevelCompleted and LevelFailed swap the in-game UI for a result panel
 * and, while the "RemoveAds" preference is 0, hide the banner and show an interstitial. The
 * remaining button handlers play a click sound, restore the time scale, and either resume the
 * level or load another scene.
 */
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;
using EasyMobile;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour
{
    //Singleton, use Instance to reference everywhere
    static private LevelManager _instance = null;
    public Text TimerText;
	public GameObject LevelCompletedPanel;
	public GameObject LevelFailPanel;
	public GameObject MissionPanel;
	public GameObject InGameUI;
	public GameObject ControlPanel;
	public bool StartGame;
	/// <summary>
	/// Seconds remaining. The countdown begins only once StartGame is true, so time spent on the
	/// mission panel is not counted.
	/// </summary>
	public float timeLeft = 20;
	private string niceTime;
	/// <summary>
	/// The getter searches the scene only while the cached reference is null, and the setter lets
	/// any script replace it.
	/// </summary>
	static public LevelManager Instance
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType (typeof(LevelManager)) as LevelManager;
			}
			return _instance;
		}
		set 
		{
			_instance = value;
		}
	}
	void Start ()
	{
		StartGame = false;
		LevelCompletedPanel.SetActive (false);
		LevelFailPanel.SetActive (false);
		InGameUI.SetActive (false);
		ControlPanel.SetActive (false);
		MissionPanel.SetActive(true);

		if (PlayerPrefs.GetInt ("RemoveAds") == 0) 
		{       AdManager.ShowBannerAd(BannerAdPosition.Top, BannerAdSize.Banner);

        }
    }
	void Update () 
	{
		if (StartGame)
		{
			timeLeft -= Time.deltaTime;
			// For example, a timeLeft of 75.4 gives 1 minute and 15 seconds, shown as "1:15".
			int minutes = Mathf.FloorToInt (timeLeft / 60F);
			int seconds = Mathf.FloorToInt (timeLeft - minutes * 60);
			niceTime = string.Format ("{0:0}:{1:00}", minutes, seconds);
			TimerText.text = niceTime;
			if (timeLeft < 0) 
			{
				// The time ran out just below zero, which would read as "-1:59".
				TimerText.text = "0:00";
				LevelFailed ();
				// Clearing StartGame makes LevelFailed run once rather than on every later frame
				// while timeLeft stays negative.
				StartGame = false;
			}
		}
	}
	public void LevelCompleted()
	{
		InGameUI.SetActive (false);
		LevelCompletedPanel.SetActive (true);
		StartGame = false;
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) 
		{
			AdManager.HideBannerAd ();
			UnityAdsManager.Instance.ShowInterstitialAds ();
		}
		// A missing key reads as 0, and the count stops rising once it reaches 50.
		int rateUsCount = PlayerPrefs.GetInt("RateUs");
				if (rateUsCount < 50) 
				{
					rateUsCount = rateUsCount + 1;
					PlayerPrefs.SetInt ("RateUs", rateUsCount);
				}
	}
	public void LevelFailed()
	{
		// Freezes everything driven by scaled time. RestartGamewithTimeScale, WatchVideoRestart,
		// LevelSelection and MainMenu set it back to 1, since loading a scene keeps the value.
		Time.timeScale = 0;
		InGameUI.SetActive (false);
		LevelFailPanel.SetActive (true);
		if (PlayerPrefs.GetInt("RemoveAds") == 0) 
		{
			AdManager.HideBannerAd ();
			UnityAdsManager.Instance.ShowInterstitialAds ();
		}
	}
	public void RestartGamewithTimeScale()
	{
		if (AudioManager.Instance) AudioManager.Instance.PlaySound ("BtnClick");
		// Only the time scale changes here, and the panels stay as LevelFailed left them.
		Time.timeScale = 1;
	}
	public void StartTimer()
	{
		if (AudioManager.Instance) AudioManager.Instance.PlaySound ("BtnClick");
		MissionPanel.SetActive (false);
		InGameUI.SetActive (true);
		ControlPanel.SetActive (true);
		StartGame = true;
	}
	public void WatchVideoRestart()
	{
		if (AudioManager.Instance) AudioManager.Instance.PlaySound ("BtnClick");
		InGameUI.SetActive (true);
		LevelFailPanel.SetActive (false);
		// StartGame stays false, so the countdown does not run again after this resume.
		Time.timeScale = 1;
	}
	public void LevelSelection()
	{
		if (AudioManager.Instance) AudioManager.Instance.PlaySound ("BtnClick");
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			AdManager.ShowBannerAd(BannerAdPosition.Top, BannerAdSize.Banner);

        }
		Time.timeScale = 1;
		Application.LoadLevel ("CarSelection");
	}
	public void MainMenu()
	{
		if (AudioManager.Instance) AudioManager.Instance.PlaySound ("BtnClick");
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			AdManager.ShowBannerAd(BannerAdPosition.Top, BannerAdSize.Banner);

        }
        Time.timeScale = 1;
        Application.LoadLevel ("MainMenu");
	}
	public void MoreGames()
	{
		if (AudioManager.Instance) AudioManager.Instance.PlaySound ("BtnClick");
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}
    public void SkipLevel()
    {
        // Only requests the rewarded video and changes no panel or time scale itself.
        UnityAdsManager.Instance.ShowRewardedVideo(RewardType.WatchToSkip);
    }
}
