/*
 * Builds a grid of item prefabs in random order. Start shuffles Items in place and instantiates
 * each slot as soon as it is fixed. Each copy is parented under Grid and laid out by its UIGrid.
 * Every spawned copy is tagged "Element", and uniqueItem is refilled with all such objects after
 * each spawn.
 */
using UnityEngine;

[System.Serializable] public class LevelController : MonoBehaviour {

	public GameObject[] Items;
	public GameObject Grid;
	
	public GameObject[] uniqueItem;
	
	public int selectedItem = -1;
		
	public void Start () {
    for(int i=0; i < Items.Length; i++) {
		// This is a Fisher–Yates step: the int overload of Random.Range excludes its maximum. With
		// 3 items, slot 0 draws from 0–2, slot 1 from 1–2, and slot 2 keeps what is left.
		int pick = Random.Range(i,Items.Length);
		GameObject picked = Items[pick]; Items[pick] = Items[i]; Items[i] = picked;
		AddItem( i );
    }
	}
	
	public void AddItem ( int i ) {
		GameObject it = (GameObject)Instantiate (Items[i], Vector3.zero, Quaternion.identity);
		it.tag = "Element";
		it.name = "Item";
		it.transform.parent = Grid.transform;
		it.transform.localScale = Vector3.one;
		
		UIDragObject dragObj = it.GetComponent<UIDragObject>();
		// Dragging any single item moves the whole grid.
		dragObj.target = Grid.transform;
		
		 

		uniqueItem = GameObject.FindGameObjectsWithTag("Element");
		Arrange();
	}
	
	/// <summary>
	/// Moves every element after position MyRef 125 units to the right on x. Positions follow the
	/// order FindGameObjectsWithTag returned.
	/// </summary>
	public void MoveDown(int MyRef) {
     for(int i=0; i<=uniqueItem.Length - 1; i++) {
          if(i > MyRef) {
               Transform itemTransform = uniqueItem[i].transform;
               Vector3 pos = itemTransform.localPosition;
               pos.x = itemTransform.localPosition.x + 125;
               itemTransform.localPosition = pos;
          }
          
          
     }
	}	
	
	public void Arrange() {
	UIGrid grid = Grid.GetComponent<UIGrid>();
	// The flag asks UIGrid to lay out its children again.
	grid.repositionNow = true;
    }
 
	public void Exit () {
		Game.Manager.LoadLevel( 1 );
	}

}
