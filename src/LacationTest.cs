/*
 * Switches between Simplified and Traditional Chinese, applying the choice through I2's
 * SetLanguage and to the localized images. The counter clickCount sets which one is used, and
 * Start applies Simplified once.
 */
using I2.Loc;
using UnityEngine;

public class LacationTest : MonoBehaviour
{
	private SetLanguage m_setlanguage;

	[SerializeField]
	private ImageLacation m_setImage;

	private int clickCount;

	private void Start()
	{
		m_setlanguage = GetComponent<SetLanguage>();
		ClickToChangeLanguage();
	}

	public void ClickToChangeLanguage()
	{
		// Even clickCount picks Simplified and odd picks Traditional; it counts calls from 0.
		if (clickCount % 2 == 0)
		{
			m_setlanguage._Language = "Chinese (Simplified)";
			m_setImage.InitLanguage("Chinese (Simplified)");
			m_setlanguage.ApplyLanguage();
			Debug.Log(m_setlanguage._Language);
		}
		else
		{
			m_setlanguage._Language = "Chinese (Traditional)";
			m_setlanguage.ApplyLanguage();
			m_setImage.InitLanguage("Chinese (Traditional)");
			Debug.Log(m_setlanguage._Language);
		}
		clickCount++;
	}
}
