/*
 * Mirrors another Text into this one through a format string, on enable and again every frame.
 * Whole numbers are parsed first so numeric formats such as {0:N0} apply; other text is inserted
 * unchanged.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class text_bind : MonoBehaviour
{
    public string format = "";
    public Text bind_text;
    private Text self_text;

    // Use this for initialization
    private void Awake()
    {
        self_text = GetComponent<Text>();

        // An empty format falls back to a plain copy.
        if (format == "")
            format = "{0}";
    }

    private void OnEnable()
    {
        //if-> null 判斷
        if (bind_text == null)
            return;

        int temp;

        // E.g. format "Lv.{0}" and text "7" give "Lv.7".
        if (int.TryParse(bind_text.text, out temp))
            self_text.text = string.Format(format, temp);
        else
            self_text.text = string.Format(format, bind_text.text);
    }

    // Update is called once per frame
    private void Update()
    {
        //if-> null 判斷
        if (bind_text == null)
            return;

        int temp;

        // Repeating this each frame picks up changes to bind_text without any call.
        if (int.TryParse(bind_text.text, out temp))
            self_text.text = string.Format(format, temp);
        else
            self_text.text = string.Format(format, bind_text.text);
    }
}
