using UnityEngine;

public class iphoneXFilter : MonoBehaviour {
    // Use this for initialization
   
    void Start()
    {
        Debug.Log(Screen.height);
        Debug.Log(Screen.width);
        if (Screen.height / Screen.width >= 2|| Screen.width / Screen.height>=2)
        {
            //判断为iphoneX设置缩放类型    
            RectTransform rectTransform = this.GetComponent<RectTransform>();
            Debug.Log("缩放");
            rectTransform.localScale = new Vector3(0.2f, 0.2f, 1);
                
        }
    }
   
    // Update is called once per frame
    void Update () {
		
	}
}
