/*
 * After the logo animation ends, waits 0.2 s and shows the cross-promotion panel only when
 * PlayerPrefs holds PrivacyPolicy 1 and NoMoreShow 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoEnd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    public void AnimationEnd()
    {
        Invoke("LoadCrossPromotion", 0.2f);
    }

    private void LoadCrossPromotion()
    {
        if (PlayerPrefs.GetInt("PrivacyPolicy", 0) == 1 && PlayerPrefs.GetInt("NoMoreShow",0) == 0)
        {
            LJCrossPromoPanel.instance.Show();
        }
    }
}
