/*
 * Swaps sprites to Traditional Chinese versions by index when given that exact language string;
 * any other string gives the images back the sprites they had before the first swap.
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

    // The images' own (Simplified) sprites, kept at the first swap to Traditional.
    private Sprite[] jianlist;

    public void InitLanguage(string _language)
    {
        if(_language == "Chinese (Traditional)")
        {
            if (jianlist == null)
            {
                jianlist = System.Array.ConvertAll(imageList, image => image.sprite);
            }
            for(int i = 0; i < imageList.Length; i++)
            {
                // Pairs by index, so fanlist must have at least as many entries as imageList.
                imageList[i].sprite = fanlist[i];
            }
        }
        else if (jianlist != null)
        {
            for(int i = 0; i < imageList.Length; i++)
            {
                imageList[i].sprite = jianlist[i];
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
