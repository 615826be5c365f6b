using UnityEngine;

/// <summary>
/// Attach this script to the same object that has the UIButton script in order to be able to play sound clips per-button.
/// </summary>
[AddComponentMenu("NGUI/NorviVia/Interaction/Button Sound (Managed)")]
[System.Serializable]
public class UIButtonManagedSound : MonoBehaviour
{
   public  AudioClip audioClip;
   public  Trigger trigger = Trigger.OnClick;


    public void OnHover(bool isOver)
    {
		if (enabled)
		{
        	  // Hover sounds play only when the trigger is OnMouseOver or OnMouseOut.
        	  if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut)
           	 { Audio.PlaySound(audioClip, false);}
        }
    }

    public void OnPress(bool isPressed)
    {
		if (enabled)
		{
       	    // Each component has a single trigger, so at most one of these handlers plays for a
       	    // given setting.
       	    if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
       	    { 
            	 Audio.PlaySound(audioClip, false);
            }
        }
    }

    public void OnClick()
    {
	// OnClick is the default trigger.
	if (enabled && trigger == Trigger.OnClick) { Audio.PlaySound(audioClip, false);}
	}
}
