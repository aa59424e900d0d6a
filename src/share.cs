/*
 * Captures the whole screen as a PNG and hands it to the Android activity for sharing, and fills a
 * summary of quest and achievement progress each time the object is enabled. Share disables its
 * button for two seconds and starts a coroutine that waits for the end of the frame, reads the
 * screen into a texture, writes screenshot.png under persistentDataPath and calls ShareApp on the
 * activity that Awake fetched.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class share : MonoBehaviour
{
    public world_stats world_stats;

    public Button share_button;
    public Text achievement_text;
    public List<Text> vaccine_progress;

    AndroidJavaObject m_androidObj;

    private static Dictionary<string, string> result = new Dictionary<string, string>();

    void Awake()
    {
        // Fetches the running activity from UnityPlayer.currentActivity; the share call is skipped
        // if it stays null.
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_androidObj = ajc.GetStatic<AndroidJavaObject>("currentActivity");
    }


    //------------------------------------
    // 画像エクスポート処理
    //------------------------------------
    public void Share()
    {
        share_button.interactable = false;
        // Invoke calls EnableShareButton by name after two seconds, so captures cannot start in
        // quick succession.
        Invoke("EnableShareButton", 2f);

        // Each capture overwrites the same file.
        string path = Application.persistentDataPath + "/screenshot.png";

        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), path));
    }

    private void EnableShareButton()
    {
        share_button.interactable = true;
    }

    private void MakeCameraImg(Camera mCam, Rect mRect, string mFileName)
    {
        RenderTexture tRenderTexture = new RenderTexture((int)mRect.width, (int)mRect.height, 0);

        mCam.pixelRect = mRect;
        mCam.targetTexture = tRenderTexture;

        Texture2D tTexture2D = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        mCam.Render();
        RenderTexture.active = tRenderTexture;
        tTexture2D.ReadPixels(mRect, 0, 0);
        mCam.targetTexture = null;
        RenderTexture.active = null;
        Destroy(tRenderTexture);

        byte[] tBytes = tTexture2D.EncodeToPNG();
        Destroy(tTexture2D);

        File.WriteAllBytes(mFileName, tBytes);

    }

    private IEnumerator CaptureByRect(Rect mRect, string mFileName)
    {
        // カメラの描画が完了したら画像キャプチャする
        yield return new WaitForEndOfFrame();

        //--- 画像保存
        Texture2D tTexture2D = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        // The rect starts at 0,0 and spans the screen, so the whole frame is copied to the
        // texture's origin.
        tTexture2D.ReadPixels(mRect, 0, 0);
        tTexture2D.Apply();

        byte[] tBytes = tTexture2D.EncodeToPNG();
        Destroy(tTexture2D);
        File.WriteAllBytes(mFileName, tBytes);

        if (m_androidObj != null)
        {
            // Passes two fixed text strings and the saved file path to the activity's ShareApp
            // method.
            m_androidObj.Call("ShareApp", new object[] { "分享文本", "分享标题", mFileName });
        } 
    }

    public void ui_enter_with_sound()
    {
        // Plays menu sound 0 on world_stats' AudioSource; ui_exit_with_sound plays sound 1.
        world_stats.GetComponent<AudioSource>().PlayOneShot(world_stats.sound_menu[0]);
    }

    public void ui_exit_with_sound()
    {
        world_stats.GetComponent<AudioSource>().PlayOneShot(world_stats.sound_menu[1]);
    }

    /// <summary>
    /// 触发分享成功回调
    /// </summary>
    /// <param name="platform"></param>
    private void OnShareSuccess(string platform)
    {
    }

    /// <summary>
    /// 触发分享取消回调
    /// </summary>
    /// <param name="platform"></param>
    private void OnShareCancel(string platform)
    {
    }

    void OnEnable()
    {
        int quest_temp = 0;
        // Without h.script nothing is filled and the texts keep their old values.
        if (h.script == null)
        {
            return;
        }
        // Counts quests whose complete icon is shown, which covers reached and rewarded ones, and
        // shows it against the total, e.g. 12/30.
        for (int i = 0; i < h.script._quest.quest_arr.Length; i++)
        {
            if (h.script._quest.quest_arr[i].icon_complete.activeSelf == true)
            {
                quest_temp++;
            }
        }

        achievement_text.text = quest_temp + "/" + h.script._quest.quest_arr.Length;
        // each_achieve values go to vaccine_progress by index, so the list needs at least as many
        // texts as the array has entries.
        for (int i = 0; i < h.script._world.each_achieve.Length; i++)
        {
            vaccine_progress[i].text = h.script._world.each_achieve[i].ToString();
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
