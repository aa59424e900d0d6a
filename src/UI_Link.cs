/*
 * Its child button saves hadRate as "true", adds 50 dia, refreshes the money display and closes UI
 * 48.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Link : MonoBehaviour {

    public bool hadRate
    {
        get
        {
            // Reads false until GoToRate has stored "true".
            return bool.Parse(SecurityPlayerPrefs.GetString("hadRate", "false"));
        }
    }

    void Start ()
    {
	    GetComponentInChildren<Button>().onClick.AddListener(GoToRate);
    }
    public void GoToRate()
    {
        SecurityPlayerPrefs.SetString("hadRate", "true");
        h.script._world.dia += 50;
        h.script._world.check_moneyData();
        h.script._world.ui_exit(48);
    }
}
