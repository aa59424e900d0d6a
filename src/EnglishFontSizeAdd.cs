/*
 * Adds sizeAdd to a Text's font size while the I2 language name contains "English". It keeps the
 * original size so that other languages can restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

//挂到Text组件上
[RequireComponent(typeof(Text))]
public class EnglishFontSizeAdd : MonoBehaviour {
    public int sizeAdd = -3;
    /// <summary>
    /// -1 means the original font size has not been captured yet. Awake or OnModifyLocalization
    /// captures it once.
    /// </summary>
    private int fontSizeBackup = -1;
	// Use this for initialization
	void Awake () {
        if (fontSizeBackup == -1)
        {
            fontSizeBackup = GetComponent<Text>().fontSize;
        }
	}
	// Use this for initialization
	void Start () {
        if (LocalizationManager.CurrentLanguage.Contains("English"))
        {
            // For example, a font size of 30 with the default sizeAdd of -3 becomes 27 in English.
            GetComponent<Text>().fontSize = fontSizeBackup + sizeAdd;
        }
	}

    // Update is called once per frame
    void Update () {
		
	}

    //编辑时监听切换
    public void OnModifyLocalization()
    {
        if (fontSizeBackup == -1)
        {
            fontSizeBackup = GetComponent<Text>().fontSize;
        }
        if (string.IsNullOrEmpty(Localize.MainTranslation))
            return;
        if (LocalizationManager.CurrentLanguage.Contains("English"))
        {
            GetComponent<Text>().fontSize = fontSizeBackup + sizeAdd;
        }
        else
        {
            // Other languages restore the captured size, so repeated switching never stacks
            // offsets.
            GetComponent<Text>().fontSize = fontSizeBackup;
        }
        
    }
}
