/*
 * Spawns a copy of a shadow prefab at start, sets its projector's orthographic size to size, and
 * moves the copy to this object's position every frame. The copy keeps the prefab's rotation, so
 * the shadow does not turn with the object.
 */
using UnityEngine;

using System;

[Serializable]
public class BlobShadow : MonoBehaviour
{	
	public GameObject shadow;
	public float size;
	
	private GameObject shadowClone;
	private Projector shadowProjector;
	
	/** Constructor */
	public BlobShadow() { size = 1.0f; }

#region Dynamic Functions
	#region Function: Start()
	// -----------------------------------------------------------------
	// Name : Start()
	// Desc :
	// -----------------------------------------------------------------
	public virtual
    void Start() {
        shadowClone = (GameObject)Instantiate(shadow, transform.position, shadow.transform.rotation);
        // The prefab must carry a Projector, otherwise the cast gives null and the next line
        // throws.
        shadowProjector = (Projector)shadowClone.GetComponent(typeof(Projector));
		
		shadowProjector.orthographicSize = size;
    }
	#endregion
	
	#region Function: Update()
	// -----------------------------------------------------------------
	// Name : Update()
	// Desc :
	// -----------------------------------------------------------------
	public virtual
	void Update() {
		shadowClone.transform.position = transform.position;
    }
	#endregion 
#endregion
}
