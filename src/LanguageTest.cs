using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class LanguageTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeLanguage(string languageName)
    {
        LocalizationManager.CurrentLanguage = languageName;
    }
}
