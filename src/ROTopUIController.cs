/*
 * Counts rating events in PlayerPrefs and shows the rate panel once the total reaches five, unless
 * the player has opted out; the panel's buttons then hide it and show the thank-you panel.
 */
using UnityEngine;

public class ROTopUIController : MonoBehaviour
{
    public Transform rateUI;
    public Transform thankSupportUI;

    public static ROTopUIController Instance;
    void Start()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void RateEventAdd(int v)
    {

        int current = PlayerPrefs.GetInt("rateEvent",0);
        int rateShow = PlayerPrefs.GetInt("rateNeverShow", 0);
        current += v;
        print("current rate eve is " + current);
        PlayerPrefs.SetInt("rateEvent", current);
        // With a stored count of 3, adding 2 gives 5 and opens the panel, while rateNeverShow set
        // to 1 blocks it.
        if (current >= 5 && rateShow != 1) {

            PopRate();
        }
    }

    public void PopRate()
    {
        // Resetting the count means five more events are needed before the panel shows again.
        PlayerPrefs.SetInt("rateEvent", 0);
        rateUI.gameObject.SetActive(true);
    }

    public void GoRate()
    {
        rateUI.gameObject.SetActive(false);
        thankSupportUI.gameObject.SetActive(true);
    }

    public void GetRate()
    {
        PlayerPrefs.SetInt("rateNeverShow", 1);
        Application.OpenURL("https://itunes.apple.com/us/app/idYOUR_APP_ID");
        GetFeedback();
    }

    public void GetFeedback()
    {
        PlayerPrefs.SetInt("rateNeverShow", 1);
        rateUI.gameObject.SetActive(false);
        thankSupportUI.gameObject.SetActive(true);
    }

    public void ThankSupportClose()
    {
        thankSupportUI.gameObject.SetActive(false);

    }
    public void RateUIClose() {

        rateUI.gameObject.SetActive(false);
    }

}
