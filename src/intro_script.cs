/*
 * Runs the title screen. Start reads saved settings from SecurityPlayerPrefs, marks the chosen
 * language button and mutes audio as the settings say. The start button checks the network state,
 * privacy consent and first-play flags, then either loads scene 1 or plays the story intro. The
 * intro is a row of panels, and intro_num is the shared index of the one shown. Between steps a
 * cover slides off the screen and back with DOTween. Menu popups play sound_menu_intro clips: 0 on
 * open, 1 on language select and 2 on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class intro_script : MonoBehaviour
{
	public GameObject pop_loading;

	public GameObject pop_lang_selet;

	public GameObject pop_other_games;

	public GameObject[] btn_lang;

	public Sprite[] btn_sprite;

	public GameObject pop_intro;

	public GameObject[] intro;

	/// <summary>
	/// Index of the visible intro panel; only IE_BTN_NextAnim and btn_intro_back change it.
	/// </summary>
	private int intro_num;

	public AudioClip[] sound_menu_intro;

	public GameObject btn_start_withintro;

	public GameObject btn_next;

	public GameObject btn_previous;

	public Transform story_cover;

	public GameObject sound_object;

	public AdsManager adsManager;

	public GameObject leaf;

	public GameObject health;

	public GameObject oppoMore;

	private void Awake()
	{
		Application.targetFrameRate = 60;
	}

	private void Start()
	{
		adsManager.InitializeAds();
		PersistentSingleton<RONativeBridge>.Instance.CallFromUnity("authenticateLocalPlayer", "");
		// Every setting is stored as a string and parsed with int.Parse, with "0" used when the
		// key is missing.
		singletone.Instance.lang_num = int.Parse(SecurityPlayerPrefs.GetString("lang_num", "0"));
		singletone.Instance.first_time = int.Parse(SecurityPlayerPrefs.GetString("first_time", "0"));
		singletone.Instance.ending_complete = int.Parse(SecurityPlayerPrefs.GetString("Ending_complete", "0"));
		singletone.Instance.BGM_onoff = int.Parse(SecurityPlayerPrefs.GetString("BGM_onoff", "0"));
		singletone.Instance.effect_sound_onoff = int.Parse(SecurityPlayerPrefs.GetString("Effect_sound_onoff", "0"));
		singletone.Instance.On_tutorial = int.Parse(SecurityPlayerPrefs.GetString("On_tutorial_v2", "0"));
		check_lang();
		check_intro_sound();
		// Sets language 1 on every start, replacing the lang_num just loaded and saving it back.
		btn_Language(1);
	}

	public void btn_game_start()
	{
		string content = string.Empty;
		// Only CheckState 1 goes on to start the game; -1, -2, -3 and any other value each pick an
		// alert message, and confirming the alert opens a web page and quits.
		switch (ZalrelixNetworkCheck.CheckState)
		{
		case 1:
			// Unless PrivacyPolicy is 1, the privacy window opens and this press does nothing
			// more.
			if (PlayerPrefs.GetInt("PrivacyPolicy") != 1)
			{
				GameObject.Find("GDPR").GetComponent<GDPRCTRL>().OpenPrivacyWindow();
				return;
			}
			if (leaf)
			{
				leaf.SetActive(false);
			}
			if (health)
			{
				health.SetActive(false);
			}
			// The story intro plays only while first_time and On_tutorial are both 0; otherwise
			// scene 1 loads at once behind the loading popup.
			if (singletone.Instance.first_time.Equals(0) && singletone.Instance.On_tutorial.Equals(0))
			{
				this.StartCoroutine(IE_BTN_NextAnimStart());
				btn_previous.gameObject.SetActive(false);
			}
			else
			{
				pop_loading.SetActive(true);
				SceneManager.LoadScene(1);
			}
			return;
		case -1:
			content = " 当前版本太低,已不兼容,请到官网下载最新版本";
			break;
		case -2:
			content = "安装包已损坏,请到官网下载最新版本";
			break;
		case -3:
			content = "网络连接失败,请检查网络并重新启动游戏!";
			break;
		default:
			content = "发生了未知错误!请重新启动游戏";
			break;
		}
		ROPopoutController.CreatePopoutAlert("信息提示", content, ROPopoutController.PopoutWindowAlertType.ConfrimMessage, delegate
		{
			Application.OpenURL("https://www.3839.com/a/100528.htm");
			Application.Quit();
		}, "");
	}

	public void btn_game_start_withintro()
	{
		if (leaf)
		{
			leaf.SetActive(false);
		}
		if (health)
		{
			health.SetActive(false);
		}
		this.StartCoroutine(IE_BTN_NextAnimStart());
		btn_previous.gameObject.SetActive(false);
	}

	public void btn_Language(int lang)
	{
		singletone.Instance.lang_num = lang;
		check_lang();
		// The select sound plays on every call, including the one from Start.
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[1]);
		SecurityPlayerPrefs.SetString("lang_num", singletone.Instance.lang_num.ToString());
		SecurityPlayerPrefs.Save();
	}

	public void check_lang()
	{
		// All buttons are reset to the normal sprite before lang_num's button gets the selected
		// one, so only one is ever marked; lang_num must be a valid index into btn_lang.
		for (int i = 0; i < btn_lang.Length; i++)
		{
			btn_lang[i].GetComponent<Image>().sprite = btn_sprite[0];
		}
		btn_lang[singletone.Instance.lang_num].GetComponent<Image>().sprite = btn_sprite[1];
	}

	public void check_intro_sound()
	{
		// A stored 1 means off: music is muted through sound_object and effects through this
		// object's AudioSource; nothing here turns the volume back up.
		if (singletone.Instance.BGM_onoff.Equals(1))
		{
			sound_object.GetComponent<AudioSource>().volume = 0f;
		}
		if (singletone.Instance.effect_sound_onoff.Equals(1))
		{
			GetComponent<AudioSource>().volume = 0f;
		}
	}

	public void btn_pop_lang_active()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[0]);
		pop_lang_selet.SetActive(true);
	}

	public void btn_pop_lang_unactive()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[2]);
		pop_lang_selet.SetActive(false);
	}

	public void btn_pop_othergames_active()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[0]);
		pop_other_games.SetActive(true);
	}

	public void btn_pop_othergames_unactive()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[2]);
		pop_other_games.SetActive(false);
	}

	public void btn_storelink(int store)
	{
		// Only store 0 has a link; any other value does nothing.
		if (store == 0)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
		}
	}

	public void btn_intro_next()
	{
		// The intro advances while intro_num is at most 10; once it is past that, the next press
		// shows the loading popup and loads scene 1.
		if (intro_num <= 10)
		{
			this.StartCoroutine(IE_BTN_NextAnim());
			return;
		}
		pop_loading.SetActive(true);
		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Slides story_cover down by the canvas height plus 5 units. After 0.6 s it shows the first
	/// panel and slides the cover back. After 1.7 s more, the next button pops in with an overshoot
	/// ease.
	/// </summary>
	public IEnumerator IE_BTN_NextAnimStart()
	{
		pop_intro.SetActive(true);
		pop_intro.transform.GetChild(0).gameObject.SetActive(false);
		story_cover.gameObject.SetActive(true);
		Vector2 canvasSize = ROHelper.GetUIRootCanvasSize(story_cover.transform);
		story_cover.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(-canvasSize.y - 5f, 0.3f);
		btn_next.transform.localScale = Vector3.zero;
		btn_next.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.6f);
		pop_intro.transform.GetChild(0).gameObject.SetActive(true);
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(0f, 0.3f);
		yield return new WaitForSeconds(0.7f);
		yield return new WaitForSeconds(1f);
		btn_next.gameObject.SetActive(true);
		btn_next.transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Runs the same cover slide, but first shrinks and disables the next button so it can't be
	/// pressed again until the new panel is up. intro_num advances after 0.5 s, while the cover is
	/// off-screen.
	/// </summary>
	public IEnumerator IE_BTN_NextAnim()
	{
		Vector2 canvasSize = ROHelper.GetUIRootCanvasSize(story_cover.transform);
		story_cover.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(-canvasSize.y - 5f, 0.3f);
		btn_next.transform.DOScale(0f, 0.2f).SetEase(Ease.InBack);
		btn_next.GetComponent<Button>().interactable = false;
		yield return new WaitForSeconds(0.2f);
		btn_next.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		intro_num++;
		// Hides every panel and then shows only the new one, so exactly one panel is active.
		for (int i = 0; i < intro.Length; i++)
		{
			intro[i].SetActive(false);
		}
		intro[intro_num].SetActive(true);
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(0f, 0.3f);
		yield return new WaitForSeconds(1f);
		btn_next.gameObject.SetActive(true);
		btn_next.GetComponent<Button>().interactable = true;
		btn_next.transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Steps back one panel at once, without the cover animation, and does nothing on the first
	/// panel.
	/// </summary>
	public void btn_intro_back()
	{
		if (intro_num >= 1)
		{
			intro_num--;
			for (int i = 0; i < intro.Length; i++)
			{
				intro[i].SetActive(false);
			}
			intro[intro_num].SetActive(true);
		}
	}

	public void test_day_reset()
	{
		// Deletes every SecurityPlayerPrefs key, so the next Start reads all defaults.
		SecurityPlayerPrefs.DeleteAll();
	}
}
