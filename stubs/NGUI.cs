// Stand-in for NGUI, the UI kit: only the widgets and members the game's scripts use. Taps arrive as
// SendMessage("OnPress", false), which the host sends.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UIRect
{
	public string text;
}

public class UISprite : UIRect { }

public class UIPanel : UIRect { }

public class UITexture : UIRect
{
	public Texture2D mainTexture;
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIInput : MonoBehaviour
{
	public string value;
}

/// <summary>Moves a panel's or sprite's alpha over frame time, which counts whatever the time scale.</summary>
public class TweenAlpha : MonoBehaviour
{
	UIRect target;
	float from, to, duration, elapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.target = go.GetComponent<UIRect>();
		tween.from = tween.target.alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = duration > 0f;
		if (duration <= 0f) tween.target.alpha = alpha;
		return tween;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		float t = System.Math.Min(1f, elapsed / duration);
		target.alpha = from + (to - from) * t;
		if (t >= 1f) enabled = false;
	}
}
