/*
 * Click handler that logs the click and shows the cross-promotion panel through its static
 * instance.
 */
using UnityEngine;

public class OppoMoreGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void OnMoreGameClick () {
		Debug.Log("jj:oppo more game click daze!");

         LJCrossPromoPanel.instance.Show(); 
		
	}
}
