/*
 * Swaps the sprite of the "icon_new" Image under each direct child to match the current I2
 * Localization language. It does this once in Start and again on every localize event, until
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
public class Diary_icon_new_localization : MonoBehaviour {
    public Sprite zh_ch;
    public Sprite zh_tw;
    public Sprite en;

	// Use this for initialization
	void Start () {
        Localize();
        LocalizationManager.OnLocalizeEvent += Localize;
	}

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= Localize;
    }

    // Update is called once per frame
    void Update () {
		
	}

    void Localize()
    {
        foreach (Transform trans in transform)
        {
            // Each child needs a descendant at the path "icon_new" that carries an Image.
            Image img = trans.Find("icon_new").GetComponent<Image>();
            string cur_language = LocalizationManager.CurrentLanguage;
            // Any language other than these three leaves the sprite as it was.
            if (cur_language == "Chinese (Traditional)")
            {
                img.sprite = zh_tw;
            }
            if (cur_language == "Chinese (Simplified)")
            {
                img.sprite = zh_ch;
            }
            if (cur_language == "English")
            {
                img.sprite = en;
            }
            
        }
        
    }
}
