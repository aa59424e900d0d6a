using UnityEngine;
using UnityEngine.UI;

public class UI_Link : MonoBehaviour {

    public bool hadRate
    {
        get
        {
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
        Main.script._world.dia += 50;
        Main.script._world.check_moneyData();
        Main.script._world.ui_exit(48);
    }
}
