/*
 * Each frame casts a ray straight down from this object, up to 100 units long. On a hit it moves
 * the object to 0.1 above the hit point, keeping x and z, so it sits just over the ground.
 */
using UnityEngine;

using System;

[Serializable]
public class RaycastBlobShadow : MonoBehaviour
{
	#region Dynamic Functions
	#region Function: Start()
	// -----------------------------------------------------------------
	// Name : Start()
	// Desc :
	// -----------------------------------------------------------------
	public virtual 
    void Start() {}
	#endregion
	
	#region Function: Update()
	// -----------------------------------------------------------------
	// Name : Update()
	// Desc :
	// -----------------------------------------------------------------
	public virtual 
	void Update() {        
        RaycastHit groundCast;
        // The last argument is a layer mask used as given. Only colliders on the layers its bits
        // select can be hit.
        if ( Physics.Raycast(transform.position, -Vector3.up, out groundCast, 100.0f, 11))        
        {
            Debug.Log("Ground!");
            transform.position = new Vector3(transform.position.x, groundCast.point.y + 0.1f, transform.position.z);
        }
	}
	#endregion 
	#endregion
}
