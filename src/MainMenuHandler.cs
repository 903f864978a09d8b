/*
 * Drives the main menu scene. On start it switches the music to the menu track, seeds first-run
 * PlayerPrefs values, shows the stored coin total and applies the saved sound setting to both the
 * volumes and the sound button sprite. Button handlers play a click sound when an AudioManager
 * exists, then load another scene, open a web page or swap the Menu and Setting panels. The
 * MusicOnCount preference is shared by Start and SoundOnOff: 0 means sound on at full volume and 1
 * means muted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DigitalRuby.SoundManagerNamespace;

public class MainMenuHandler : MonoBehaviour {

    private static MainMenuHandler _instance = null;

    /// <summary>
    /// Lazily finds the first MainMenuHandler in the loaded scene and caches it; if none exists the
    /// getter returns null and searches again on the next access.
    /// </summary>
    public static MainMenuHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MainMenuHandler)) as MainMenuHandler;
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public Text TotalCoins;

    public GameObject Menu;
    public GameObject Setting;
    public bool isSoundPause;

    [SerializeField]
    Image BTN_SOUND;
    [Space(10)]
    [SerializeField]
    Sprite BTN_SOUND_ON, BTN_SOUND_OFF;

    /// <summary>
    /// OnEnable runs before Start, so this sprite comes from the isSoundPause field; Start then
    /// replaces it with the sprite that matches the stored MusicOnCount.
    /// </summary>
    void OnEnable()
    {
        BTN_SOUND.gameObject.GetComponent<Image>().sprite = isSoundPause ? BTN_SOUND_OFF : BTN_SOUND_ON;
    }

    // Use this for initialization
    void Start ()
    {

		 if (AudioManager.Instance)
        {
			AudioManager.Instance.StopMusic("Ingame");
			AudioManager.Instance.PlayMusic("Menu");
			AudioManager.Instance.StopMusic("Reverse");
		}

        // The marker key is absent only on first launch, so the 1000 starting coins and the
        // sound-on default are written once and never reset an existing balance.
        if (!PlayerPrefs.HasKey("SetPlayerPref"))
        {
            PlayerPrefs.SetInt("MusicOnCount", 0);
            PlayerPrefs.SetInt("SetPlayerPref", 0);
            PlayerPrefs.SetInt("TotalCoins", 1000);
        }
        // A second marker lets these defaults be seeded on their own, even for a save that already
        // holds the first marker.
        if (!PlayerPrefs.HasKey("NewPlayerPref"))
        {
            PlayerPrefs.SetInt("NewPlayerPref", 0);
            PlayerPrefs.SetInt("YouTube", 0);
            
            PlayerPrefs.SetInt("Car1", 0);
           
            PlayerPrefs.SetInt("SetLanguage", 0);
            PlayerPrefs.SetString("SetLanguageNew", "EN");
            PlayerPrefs.SetString("YouTubeLink", "https://www.youtube.com/channel/YOUR_CHANNEL_ID");
        }
       
        TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        if (PlayerPrefs.GetInt("MusicOnCount") == 0)
        {
            PlayerPrefs.SetInt("MusicOnCount", 0);
            BTN_SOUND.gameObject.GetComponent<Image>().sprite = BTN_SOUND_ON;
            SoundManager.SoundVolume = 1;
            SoundManager.MusicVolume = 1;
           
        }
        else
        {
            // Any nonzero stored value counts as muted and is rewritten as 1, so a stored 3
            // becomes 1 and SoundOnOff's 0/1 toggle keeps working.
            PlayerPrefs.SetInt("MusicOnCount", 1);
            BTN_SOUND.gameObject.GetComponent<Image>().sprite = BTN_SOUND_OFF;
            SoundManager.SoundVolume = 0;
            SoundManager.MusicVolume = 0;
        }
    }

    /// <summary>
    /// Re-reads the balance from PlayerPrefs so the label matches after the stored TotalCoins
    /// changes.
    /// </summary>
    public void UpdateCoins() {
        TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

	public void StartGame () {

        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("BtnClick");
        }

        SceneManager.LoadScene("CarSelection");
    }

  
    public void OnSettingClick()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("BtnClick");
        }

        // Only one of the two panels is active at a time; OnSettingClose reverses this pair.
        Menu.SetActive(false);
        Setting.SetActive(true);
    }


    public void OnSettingClose()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("BtnClick");
        }

        Menu.SetActive(true);
        Setting.SetActive(false);
    }

    public void MoreGames()
    {

        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("BtnClick");
        }

        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");

      
    }
    public void RateUs()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("BtnClick");
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkinggame");
       
    }

    // Store
    public void Store()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("BtnClick");
        }

        SceneManager.LoadScene("Store");
    }
 
    public void SoundOnOff()
    {

        // Flips between 0 (sound on, volumes 1) and 1 (muted, volumes 0) and saves the value, so
        // the next Start restores the same state.
        if (PlayerPrefs.GetInt("MusicOnCount") == 0)
        {
            PlayerPrefs.SetInt("MusicOnCount", 1);
            BTN_SOUND.gameObject.GetComponent<Image>().sprite = BTN_SOUND_OFF;
            SoundManager.SoundVolume = 0;
            SoundManager.MusicVolume = 0;
        }
        else
        {
            PlayerPrefs.SetInt("MusicOnCount", 0);
            BTN_SOUND.gameObject.GetComponent<Image>().sprite = BTN_SOUND_ON;
            SoundManager.SoundVolume = 1;
            SoundManager.MusicVolume = 1;
        }
    }
}
