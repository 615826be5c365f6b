using UnityEngine;

[System.Serializable]
public class randomRewards : MonoBehaviour {

	// Items 22, 23, 24, or -2 for 800 coins and -1 for 100 coins (see UltimatrixController.OnAdsSelect)
	int[] Rewards = new int[5] {22, 23, 24, -2, -1};

	public void changeReward () {
		UIAnimatedButton button = GetComponent<UIAnimatedButton>();
		button.param = Rewards[Random.Range(0, Rewards.Length)];
	}
}
