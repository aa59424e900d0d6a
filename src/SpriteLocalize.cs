/*
 * Sets the SpriteRenderer's sprite for the current I2 language on each OnEnable and on every
 * localize event from Awake until OnDestroy.
 */
using UnityEngine;

//挂到sprite上，用于sprite在几个语言间根据语言进行切换
public class SpriteLocalize : MonoBehaviour {
    public Sprite zh_ch;   //中文简体
    public Sprite zh_tw;   //中文繁体
    public Sprite en;      //英文
    private SpriteRenderer spriteRenderer;
    public bool englishRevertScale;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Subscribing in Awake keeps the sprite updating even while the component is disabled.
        I2.Loc.LocalizationManager.OnLocalizeEvent += Localize;
    }

    void OnDestroy()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= Localize;
    }
    // Use this for initialization
    void Start () {
	}

    void OnEnable()
    {
        Localize();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Languages other than these three leave the sprite unchanged.
    /// </summary>
    void Localize()//切换语言时sprite的动态变化
    {
        string cur_lang = I2.Loc.LocalizationManager.CurrentLanguage;
        if (cur_lang == "Chinese (Traditional)")
        {
            spriteRenderer.sprite = zh_tw;
        }
        if (cur_lang == "Chinese (Simplified)")
        {
            spriteRenderer.sprite = zh_ch;
        }
        if (cur_lang == "English")
        {
            spriteRenderer.sprite = en;
            // Only English resets the scale to one; other languages leave the scale as it is.
            if (englishRevertScale)
            {
                transform.localScale = Vector3.one;
            }
        }
    }
}
