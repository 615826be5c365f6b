/*
 * Switches which camera renders during a fight. Each switch disables the camera in ActiveCamera,
 * enables the new one and stores it in ActiveCamera. Start takes the main camera as both the first
 * view and the view OpenMain returns to. Initialize then finds the per-player cameras by tag, and
 * each switching method does nothing until it has. OpenIntermission is a coroutine that shows the
 * main view, each player's intro camera in turn, and then the main view again.
 */
using UnityEngine;
using System.Collections;

using System;


[Serializable]
public class Cam :MonoBehaviour
{
	#region Attributes
	[NonSerialized]
	public static Cam Manager;
	
	/// <summary>
	/// Static and shared. Holds the one camera that the switching methods treat as currently on.
	/// </summary>
	[NonSerialized]
	public static Camera ActiveCamera;
	
	private Camera P1Attack1Cam;	
	private Camera P1Attack2Cam;	
	private Camera P1Attack3Cam;	
	private Camera P1BreakCam;	
	private Camera P1IntroCam;		
	private Camera P1SpecialCam;	
	private Camera P2Attack1Cam;	
	private Camera P2Attack2Cam;	
	private Camera P2Attack3Cam;	
	private Camera P2BreakCam;	
	private Camera P2IntroCam;	
	private Camera P2SpecialCam;
	private Camera MainCam;
	
	
	/// <summary>
	/// Guards each switching method and makes Initialize run its lookups only once.
	/// </summary>
	private bool Initialized;
	#endregion
	
#region Standard Functions
	#region Function: Start()
	// -----------------------------------------------------------------
    // Name : Start()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
    void Start() {
		// Chained assignment: the main camera becomes both the starting ActiveCamera and the
		// camera that OpenMain restores.
		ActiveCamera = MainCam = Camera.main;
	}
	#endregion
	
	#region Function: Initialize
	// -----------------------------------------------------------------
    // Name : Initialize
	// Desc : Needed to be done here after the characters were loaded
	// -----------------------------------------------------------------
	public virtual
	void Initialize () { if(!Initialized){
		
		// Each lookup needs an active object with that tag carrying a Camera. A missing tag gives
		// null and throws before Initialized is set, so a later call repeats all the lookups.
		P1IntroCam = (Camera)GameObject.FindWithTag("P1Intro").GetComponent(typeof(Camera));
		P1Attack1Cam = (Camera)GameObject.FindWithTag("P1Attack1Cam").GetComponent(typeof(Camera));
		P1Attack2Cam = (Camera)GameObject.FindWithTag("P1Attack2Cam").GetComponent(typeof(Camera));
		P1Attack3Cam = (Camera)GameObject.FindWithTag("P1Attack3Cam").GetComponent(typeof(Camera));
		P1BreakCam = (Camera)GameObject.FindWithTag("P1BreakCam").GetComponent(typeof(Camera));
		P1SpecialCam = (Camera)GameObject.FindWithTag("P1SpecialCam").GetComponent(typeof(Camera));
		
		P2IntroCam = (Camera)GameObject.FindWithTag("P2Intro").GetComponent(typeof(Camera));
		P2Attack1Cam = (Camera)GameObject.FindWithTag("P2Attack1Cam").GetComponent(typeof(Camera));
		P2Attack2Cam = (Camera)GameObject.FindWithTag("P2Attack2Cam").GetComponent(typeof(Camera));
		P2Attack3Cam = (Camera)GameObject.FindWithTag("P2Attack3Cam").GetComponent(typeof(Camera));
		P2BreakCam = (Camera)GameObject.FindWithTag("P2BreakCam").GetComponent(typeof(Camera));
		P2SpecialCam = (Camera)GameObject.FindWithTag("P2SpecialCam").GetComponent(typeof(Camera));
		
		Initialized = true;
	}}
	#endregion
	
#endregion
#region Dynamic Functions
	#region Function: OnCamera()
	// -----------------------------------------------------------------
    // Name : OnCamera()
	// Desc : Switches to the given camera of the given player.
	// -----------------------------------------------------------------
	public virtual
	void OnCamera (int CameraID, int Player) { if(!Initialized) return;
		
		// CameraID 1 to 3 pick the attack cameras, 4 the break camera and 5 the special camera.
		// Any other Player or CameraID leaves the view unchanged, for example OnCamera(4, 2)
		// switches to P2BreakCam. The intro cameras are reached only through OpenIntermission.
		switch(Player){
		case 1:
			switch(CameraID){
			case 1:
				// Disabling before enabling keeps a single camera on. If the chosen camera is
				// already active, it is turned off and then straight back on.
				ActiveCamera.enabled = false;
				P1Attack1Cam.enabled = true;				
				ActiveCamera = P1Attack1Cam;
				break;
			case 2:
				ActiveCamera.enabled = false;						
				P1Attack2Cam.enabled = true;	
				ActiveCamera = P1Attack2Cam;
				break;
			case 3:
				ActiveCamera.enabled = false;						
				P1Attack3Cam.enabled = true;	
				ActiveCamera = P1Attack3Cam;
				break;
			case 4:
				ActiveCamera.enabled = false;						
				P1BreakCam.enabled = true;	
				ActiveCamera = P1BreakCam;
				break;
			case 5:
				ActiveCamera.enabled = false;						
				P1SpecialCam.enabled = true;	
				ActiveCamera = P1SpecialCam;
				break;
			}
			break;
		case 2:
			switch(CameraID){
			case 1:
				ActiveCamera.enabled = false;						
				P2Attack1Cam.enabled = true;	
				ActiveCamera = P2Attack1Cam;
				break;
			case 2:
				ActiveCamera.enabled = false;						
				P2Attack2Cam.enabled = true;	
				ActiveCamera = P2Attack2Cam;
				break;
			case 3:
				ActiveCamera.enabled = false;						
				P2Attack3Cam.enabled = true;	
				ActiveCamera = P2Attack3Cam;
				break;
			case 4:
				ActiveCamera.enabled = false;						
				P2BreakCam.enabled = true;	
				ActiveCamera = P2BreakCam;
				break;
			case 5:
				ActiveCamera.enabled = false;						
				P2SpecialCam.enabled = true;	
				ActiveCamera = P2SpecialCam;
				break;
			}
			break;
		}
	}
	#endregion
	#region Function: OpenMain()
	// -----------------------------------------------------------------
    // Name : OpenMain()
	// Desc : This takes the camera back to the main camera that views the entire arena.
	// -----------------------------------------------------------------
	public virtual
	void OpenMain () { if(!Initialized) return;
		ActiveCamera.enabled = false;			
		MainCam.enabled = true;	
		ActiveCamera = MainCam;
	}
	#endregion
	#region Function: OpenIntermission()
	// -----------------------------------------------------------------
    // Name : OpenIntermission()
	// Desc : This nicely opens up the two boss fight cameras first and then goes back to the main camera
	// -----------------------------------------------------------------
	public virtual
	IEnumerator OpenIntermission () { if(!Initialized) yield break;
		OpenMain();
		
		// The full run takes about 9 seconds: 3 on the main view, 3 on P1's intro and 3 on P2's
		// intro, then back to main. It only advances when started with StartCoroutine. If the
		// component is not initialized, the run stops at once without switching.
		yield return new WaitForSeconds(3);		
		ActiveCamera.enabled = false;			
			
		ActiveCamera = P1IntroCam;
		P1IntroCam.enabled = true;	
		
		yield return new WaitForSeconds(3);
		P1IntroCam.enabled = false;
			
		ActiveCamera = P2IntroCam;
		P2IntroCam.enabled = true;
		
		yield return new WaitForSeconds(3);
		
		OpenMain();		
	}
	#endregion	
	
	#region Function: CloseIntermission()
	// -----------------------------------------------------------------
    // Name : CloseIntermission()
	// Desc : Turns off both intro cameras.
	// -----------------------------------------------------------------
	public virtual
	void CloseIntermission () { if(!Initialized) return;
		// Leaves ActiveCamera pointing at whatever camera it held, even if that is one of these
		// two.
		P1IntroCam.enabled = false;		
		P2IntroCam.enabled = false;	
	}
	#endregion	
#endregion	
	#region Function: Main()
	// -----------------------------------------------------------------
    // Name : Main()
	// Desc : Locate the manager.
	// -----------------------------------------------------------------
	public virtual
	void Main () {
		// Sets the shared Manager to the first loaded Cam found, logging when none exists.
		Manager = (Cam)FindObjectOfType(typeof(Cam));
		if(Manager == null)		
			Debug.Log("Could not locate the Camera Manager.");
	}
	#endregion 
}
