/*
 * Shows a rating panel whose visibility depends on the RateUs counter in PlayerPrefs, and records
 * a rating when a star button is pressed. Start seeds the counter to 0 on first run, opens the
 * panel only when the counter is 1, 2 or 5, and hides all five stars. Each rating method lights
 * stars up to the chosen count, stores 50 so later runs of Start keep the panel hidden, and shows
 * the thanks text. Ratings of one to four stars close the panel after two seconds; five stars
 * instead opens the store page after 1.5 seconds.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour
{

    public GameObject Star1, Star2, Star3, Star4, Star5;
    public GameObject ThanksText;
    public GameObject RateUsPanel;


    // Use this for initialization
    void Start () {

        if (!PlayerPrefs.HasKey("SerPlayerPref"))
        {
            PlayerPrefs.SetInt("SerPlayerPref", 1);
            PlayerPrefs.SetInt("RateUs", 0);
                    
        }

        int RateUsCount = PlayerPrefs.GetInt("RateUs");

        // For example, a stored 2 opens the panel, while 3 or 50 leaves it closed.
        if (RateUsCount == 1)
        {
            RateUsPanel.SetActive(true);
        }
        else if (RateUsCount == 2)
        {
            RateUsPanel.SetActive(true);
        }
        else if (RateUsCount == 5)
        {
            RateUsPanel.SetActive(true);
        }
        else
        {
            RateUsPanel.SetActive(false);
        }
        Debug.Log("Rate Us Count " + RateUsCount);




        // Stars start hidden so that a rating lights only the stars up to the one chosen.
        Star1.SetActive(false);
        Star2.SetActive(false);
        Star3.SetActive(false);
        Star4.SetActive(false);
        Star5.SetActive(false);

    }

    public void RateOneStar()
    {
        Star1.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        // Invoke finds the method by name, so renaming CloseRateUsPanel breaks this delayed close
        // without a compile error.
        Invoke("CloseRateUsPanel", 2f);
    }

    public void RateTwoStars() {
        Star1.SetActive(true);
        Star2.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("CloseRateUsPanel", 2f);
    }

    public void RateThreeStars()
    {
        Star1.SetActive(true);
        Star2.SetActive(true);
        Star3.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("CloseRateUsPanel", 2f);
    }

    public void RateFourStars()
    {
        Star1.SetActive(true);
        Star2.SetActive(true);
        Star3.SetActive(true);
        Star4.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("CloseRateUsPanel", 2f);
    }

    public void RateFiveStars()
    {
        Star1.SetActive(true);
        Star2.SetActive(true);
        Star3.SetActive(true);
        Star4.SetActive(true);
        Star5.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("RateGame", 1.5f);
    }

    public void BackButton() {
        RateUsPanel.SetActive(false);
    }

    void CloseRateUsPanel() {
        RateUsPanel.SetActive(false);
    }

    /// <summary>
    /// Hides the panel before leaving for the store page, so it is already closed when focus
    /// returns.
    /// </summary>
    void RateGame() {
        RateUsPanel.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkinggame");
    }
}
