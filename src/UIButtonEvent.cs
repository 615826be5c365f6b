using UnityEngine;

[System.Serializable]
public class TargetObject
{
	public GameObject target;
	public bool includeChildren;
	public string functionName;
	public int param;
}

/// <summary>
/// Attach this script as a parent of a UIButton to define additional events that will be triggered.
/// UIButton can handle tweening, sounds, and calling of a single function. UIButtonEvent can trigger
/// any number of functions on any number of objects.
/// </summary>

[AddComponentMenu("NGUI/NorviVia/Interaction/Button Event")]
[System.Serializable]
public class UIButtonEvent : MonoBehaviour
{
	public Trigger trigger = Trigger.OnPress;
	public TargetObject[] targets;
	public float ButtonFrequency = 0.25f;
	float ButtonFrequencyTimer = 0;
	public void Update () { 
	// The cooldown counts down to 0 and never goes below it.
	if (ButtonFrequencyTimer > 0) ButtonFrequencyTimer = Mathf.Clamp(
		ButtonFrequencyTimer - Time.deltaTime,0,ButtonFrequency);
	
	}
	public void OnClick () { if (trigger == Trigger.OnClick) Send(); }
	public void OnPress (bool isPressed) { if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) Send(); }

	public void Send ()
	{ if(!enabled || !NGUITools.GetActive(gameObject)) return;
		// After a send, further sends are ignored for ButtonFrequency seconds (0.25 by default); a
		// frequency of 0 never blocks.
		if(ButtonFrequencyTimer != 0) return;
		if(ButtonFrequencyTimer == 0) ButtonFrequencyTimer = ButtonFrequency;
		
				for (int i = 0; i < targets.Length; ++i)
		{
			// Entries with no target or an empty function name are skipped. Receivers without the
			// method are ignored.
			if (targets[i].target != null  && !string.IsNullOrEmpty(targets[i].functionName ))
			{
				if (targets[i].includeChildren)
				{
					// This includes the target itself, so it also receives the message.
					Transform[] transforms = targets[i].target.GetComponentsInChildren<Transform>();
					foreach (Transform t in transforms)
					t.gameObject.SendMessage(targets[i].functionName , targets[i].param, SendMessageOptions.DontRequireReceiver);
                
				}
				else targets[i].target.SendMessage(targets[i].functionName , targets[i].param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	}
