/*
 * Swaps sprites to Traditional Chinese versions by index when given that exact language string;
 * any other string leaves every sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageLacation : MonoBehaviour
{
    [SerializeField]
    private Sprite[] fanlist;

    [SerializeField]
    private Sprite[] fanImagelist;

    [SerializeField]
    private Image[] imageList;

    [SerializeField]
    private SpriteRenderer[] spriteList;

    public void InitLanguage(string _language)
    {
        if(_language == "Chinese (Traditional)")
        {
            for(int i = 0; i < imageList.Length; i++)
            {
                // Pairs by index, so fanlist must have at least as many entries as imageList.
                imageList[i].sprite = fanlist[i];
            }
        }
    }

    public void InitMainPlayLanguage(string _language)
    {
        if (_language == "Chinese (Traditional)")
        {
            for (int i = 0; i < spriteList.Length; i++)
            {
                // The first entries of fanlist also serve the sprite renderers here.
                spriteList[i].sprite = fanlist[i];
            }

            for (int i = 0; i < fanImagelist.Length; i++)
            {
                imageList[i].sprite = fanImagelist[i];
            }

        }
    }
}
