/*
 * Chooses Simplified or Traditional Chinese from the device language in Awake. It stores the
 * choice under the PlayerPrefs key "language" and applies it to the localized images and I2 terms,
 * before any Start in the scene runs.
 */
using I2.Loc;
using UnityEngine;

public class ZombieLocationManager : MonoBehaviour
{
	private string m_systemLanguage;

	[SerializeField]
	private SetLanguage m_setlanguage;

	[SerializeField]
	private ImageLacation m_setImage;

	[SerializeField]
	private bool isTestTranditional;

	[SerializeField]
	private bool isTestEngilsh;

	[SerializeField]
	private bool startByCleanData;

	private void Awake()
	{
		m_systemLanguage = Application.systemLanguage.ToString();
		// The raw system language saved here is replaced in both branches below.
		PlayerPrefs.SetString("language", m_systemLanguage);
		m_setlanguage._Language = "Chinese (Simplified)";
		// Application.systemLanguage.ToString() gives enum names such as "ChineseTraditional";
		// every other language, English included, falls back to Simplified.
		if (m_systemLanguage == "ChineseTraditional" || m_systemLanguage == "Chinese (Traditional)")
		{
			m_setlanguage._Language = "Chinese (Traditional)";
			PlayerPrefs.SetString("language", "ChineseTraditional");
		}
		else
		{
			m_setlanguage._Language = "Chinese (Simplified)";
			PlayerPrefs.SetString("language", "ChineseSimplified");
		}
		m_setImage.InitLanguage(m_setlanguage._Language);
		m_setlanguage.ApplyLanguage();
		Debug.Log(m_setlanguage._Language);
	}

	private void Start()
	{
	}
}
