/*
 * Fills a reward pop-up's label from numCoin. Values of 100 or more are a coin amount. Smaller
 * values show the plus label and one of three icons chosen by the values 22, 23 and 24.
 */
using UnityEngine;
[System.Serializable]
public class RewardsPopUp : MonoBehaviour {
public UILabel label;
public GameObject plusLabel;
public GameObject bre;
public GameObject att;
public GameObject def;
public int numCoin = 800;
	// Use this for initialization
	public void Start () 
	 {
	  if(numCoin >= 100)
	  {
	   // With numCoin 800, "%1" becomes a line break followed by 800.
	   label.text = label.text.Replace("%1","\n" + numCoin); 
	  }
	  else {
	       label.text = string.Empty; 
	  			plusLabel.SetActive(true);
					// Any other value below 100 turns on the plus label but leaves all three icons
					// in their current state.
					if(numCoin == 22)
				{att.SetActive(true);def.SetActive(false);bre.SetActive(false);}
				else if(numCoin == 23)
				{def.SetActive(true);att.SetActive(false);bre.SetActive(false);}
				else if(numCoin == 24)
				{bre.SetActive(true);def.SetActive(false);att.SetActive(false);}
	  }
		// "%2" is stripped in both branches.
		label.text = label.text.Replace("%2","");
	 }
	// Update is called once per frame
	public void Update () 
	{	
	}
	/// <summary>
	/// The whole pop-up object is destroyed, not just this component.
	/// </summary>
	public void okClose(){Destroy(gameObject);}
}
