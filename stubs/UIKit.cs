// Stand-in for the engine UI kit (NGUI): sprites on a blank placeholder atlas, the sprite animation,
// the UI camera and the button message component that the scene's buttons carry. No renderer.
using UnityEngine;

/// <summary>A blank placeholder atlas: every sprite has the same size.</summary>
public class UIAtlas
{
	public class Sprite
	{
		public Rect outer = new Rect(0, 0, 64, 64);
	}

	public Sprite GetSprite(string name) => new Sprite();
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public UIAtlas atlas = new UIAtlas();

	/// <summary>Scales the widget to its sprite's size.</summary>
	public void MakePixelPerfect()
	{
		Rect size = atlas.GetSprite(spriteName).outer;
		transform.localScale = new Vector3(size.width, size.height, 1);
	}
}

/// <summary>
/// Plays the frames named by namePrefix on the sprite beside it; the placeholder atlas lists no
/// frames, so the sprite shows the prefix itself while the animation runs.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;
	public int framesPerSecond = 30;
	public bool isPixelPerfect = true;

	void Update()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && framesPerSecond > 0) sprite.spriteName = namePrefix;
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera = new Camera();
}

/// <summary>On a click, sends functionName with this button's object to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
