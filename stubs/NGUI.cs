// Stand-in for NGUI, the UI library: widgets, atlases, fonts, tweens, dragging, the grid,
// NGUITools and Localization (which reads Resources/<language>.txt, "key = value" lines).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for NGUI with bare fields: tweens move a factor between 0 and 1 each frame while
/// enabled and apply it to a widget's color or a local position, and Localization fills a
/// key-to-text table from a resource and returns the key itself when the key is missing.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
}

public class UIFont : MonoBehaviour {}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}

/// <summary>Plays from its start to its end over duration (forward), or back; it runs while enabled.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;

	public UITweener() { enabled = false; }

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		factor = direction > 0 ? 0f : 1f;
		Sample(factor);
	}

	void Update()
	{
		factor = duration > 0 ? factor + direction * Time.deltaTime / duration : (direction > 0 ? 1f : 0f);
		if (factor > 0f && factor < 1f)
		{
			Sample(factor);
			return;
		}
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void Sample(float f) {}
	internal void Restart() { factor = 0f; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget) widget.color = Color.Lerp(from, to, f);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget ? widget.color : color;
		tween.to = color;
		tween.duration = duration;
		tween.Restart();
		tween.Play(true);
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;

	void OnDrag(Vector3 delta)
	{
		if (target) target.localPosition += delta;
	}
}

/// <summary>Lays its children out in a row when repositionNow is set, then clears it.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		// Children go only in one horizontal row, cellWidth apart, whereas NGUI's UIGrid also
		// offers vertical arrangement, cellHeight and wrapping after maxPerLine items.
		if (!repositionNow) return;
		repositionNow = false;
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0, 0);
	}
}

public static class NGUITools
{
	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }
	public static void Broadcast(string funcName) { Host.SendToAll(funcName, null, false); }
}

public class Localization : MonoBehaviour
{
	static Localization current;
	Dictionary<string, string> values = new Dictionary<string, string>();
	string language;

	/// <summary>The one in the scene, or a new one kept across levels.</summary>
	public static Localization instance
	{
		get
		{
			if (!current) current = (Localization)FindObjectOfType(typeof(Localization));
			if (!current)
			{
				GameObject go = new GameObject("Localization");
				DontDestroyOnLoad(go);
				current = go.AddComponent<Localization>();
			}
			return current;
		}
	}

	/// <summary>Setting it reads Resources/&lt;language&gt;.txt and sends OnLocalize to every object.</summary>
	public string currentLanguage
	{
		get { return language; }
		set
		{
			language = value;
			values.Clear();
			TextAsset asset = Resources.Load(value) as TextAsset;
			if (asset)
				foreach (string line in asset.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
			Host.SendToAll("OnLocalize", this, true);
		}
	}

	public string Get(string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : key;
	}
}
