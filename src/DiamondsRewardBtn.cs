/*
 * Holds the references for the diamonds reward panel. Its only behaviour is closing the panel,
 * which clears the isDiary flag, swaps which close object is shown and leaves through the world's
 * UI exit with sound 46.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondsRewardBtn : MonoBehaviour
{
	[SerializeField]
	public Text reward_text;

	public Button ad_unlock;

	public Button ad_daily;

	public Text info;

	public Image icon;

	public Image dailyIcon;

	public Image[] icons;

	public GameObject close1;

	public GameObject close2;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void CloseDiamondsRewardPanel()
	{
		Debug.Log("面板关闭");
		world_stats.isDiary = false;
		close1.SetActive(true);
		close2.SetActive(false);
		h.script._world.ui_exit_with_sound(46);
	}
}
