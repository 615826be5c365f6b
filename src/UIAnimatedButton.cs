/*
 * An NGUI button that animates by stepping its sprite through atlas frames whose names start with
 * prefix, in sorted order. OnPress and OnAnim only flip the StartPlaying and Reverse flags. Update
 * then starts the PlayAnim coroutine. Case 1 plays the frames forward and fades the label in to
 * newColor. Case 2 hides the label, plays the frames backward and finally calls Send, which
 * messages the target. Presses are ignored while Game.Manager is fading or loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[AddComponentMenu("NGUI/NorviVia/Interaction/Animated Button")]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UISprite))]
[System.Serializable]
public class UIAnimatedButton : MonoBehaviour
{
public string prefix = "";
public GameObject Label;
public float duration = 0.2f;
public Trigger trigger = Trigger.OnPress;
public Color newColor = Color.white;
/// <summary>
/// White with zero alpha; OnEnable uses it to hide the label until the forward animation's tween.
/// </summary>
public Color Transparent= new Color(1,1,1,0);

public AudioClip startClip;
public AudioClip endClip;

public GameObject target;
public bool includeChildren = false;
public string functionName;
public int param = 0;

UISprite mSprite;
UITweener Tweener;

bool StartPlaying = true;
private bool Reverse = false;
float mDelta = 0;
public bool animateOnPress = true;
List<string> mSpriteNames = new List<string>();
	// Use this for initialization
	public void Start () {
	RebuildSpriteList();
	}

public void OnEnable(){
      UILabel TextLabel = Label.GetComponent(typeof(UILabel))as UILabel;
      TextLabel.color = Transparent;
      // With Reverse false, the next Update plays the forward animation on its own each time the
      // button is enabled.
      StartPlaying = true;
      Reverse= false;
		}

public void OnPress (bool isPressed)
	{ 
	if(Game.Manager.isFading||Game.Manager.isLoading){return;}
	// With animateOnPress off, a release plays endClip and calls Send at once, with no sprite
	// animation.
	if(animateOnPress){
	// && binds before ||, so this fires on a press with Trigger.OnPress or on a release with
	// Trigger.OnRelease.
	if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) OnAnim(1);
		}else{if(!isPressed){Audio.PlaySound(endClip,false);Send();}}
	}
public IEnumerator PlayAnim(int i){
		{
			switch (i){
			case 1:
			if(mSpriteNames.Count > 0 && Application.isPlaying)
			{  if(startClip){Audio.PlaySound(startClip,false);}
				for (int n = 0; n < mSpriteNames.Count; ++n)
				{
				// Each frame waits the last frame's deltaTime, so speed follows the game's frame
				// rate: 10 sprites at 60 fps take about 0.17 s.
				mDelta = Time.deltaTime;
				mSprite.spriteName = mSpriteNames[n];
				yield return new WaitForSeconds(mDelta);
				}
			TweenColor.Begin(Label, duration,newColor);
			}
			break;
			
			case 2:
			if(mSpriteNames.Count > 0 && Application.isPlaying)
			{Label.active = false;
				if(endClip){Audio.PlaySound(endClip,false);}
				// Send runs only if no fade or load started while the frames were playing.
				for (int x = mSpriteNames.Count - 1 ; x >= 0 ; x--)
				{
				mDelta = Time.deltaTime;
				mSprite.spriteName = mSpriteNames[x];
				yield return new WaitForSeconds(mDelta);
				}if(!Game.Manager.isFading && !Game.Manager.isLoading) { Send(); }
			}break;
			default:
			break;
			}
			}
		}
	public void OnAnim(int i)
    {
   // From the start state, the first OnAnim(1) sets Reverse true, so the reverse animation and
   // Send play; the next press clears Reverse and plays forward, and presses keep alternating.
   if (Reverse==true){StartPlaying= true;Reverse=false;}else{ 
	Reverse = i==1;
    StartPlaying = true; }
        }

	public void Update()
	{  
	
    // Clearing StartPlaying limits each request to one coroutine, but a new press during playback
    // can start a second one alongside it.
    if (StartPlaying == true) {
    if(Reverse==true){StartCoroutine(PlayAnim(2));StartPlaying=false; }
    else if(Reverse==false){StartCoroutine(PlayAnim(1));StartPlaying=false;}
    
        }
	}

public void Send ()
	{ 
	// Messages go out only while this component is enabled and its object active.
	if (enabled && NGUITools.GetActive(gameObject))
		{
		if (target != null && !string.IsNullOrEmpty(functionName))
			{if (includeChildren)
				{
				Transform[] transforms = target.GetComponentsInChildren<Transform>();
				// GetComponentsInChildren returns the target's own transform too, so the target
				// also gets the message, while inactive children do not.
				foreach (Transform t in transforms)t.gameObject.SendMessage(functionName, param, SendMessageOptions.DontRequireReceiver);
				}
				else target.SendMessage(functionName, param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	   public void RebuildSpriteList()
    {
	
	
		if (mSprite == null) mSprite = GetComponent(typeof(UISprite)) as UISprite;
		mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
             List<UIAtlas.Sprite> list = mSprite.atlas.spriteList;
             foreach(UIAtlas.Sprite sp in list)
             {
                 // An empty prefix takes every sprite in the atlas.
                 if (string.IsNullOrEmpty(prefix) || sp.name.StartsWith(prefix))
                {
                    mSpriteNames.Add(sp.name);
                }
             }
            // Frames play in sorted name order, so names like btn01, btn02 set the sequence.
            mSpriteNames.Sort();
        }
    }
}
