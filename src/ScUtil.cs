/*
 * Shared helpers: isIphone4 compares the current screen size with exactly 960 by 640 pixels, and
 * SetSpriteFrameName assigns the given name to a sprite.
 */
using UnityEngine;

/// <summary>
/// スクリプト共通クラス
/// </summary>
public static class ScUtil{

	public const float iphone4Width = 960f;
	public const float iphone4Height = 640f;

	//iphond4のサイズかどうか
	public static bool isIphone4()
	{
		if (Screen.width == iphone4Width && Screen.height == iphone4Height) {
			return true;
		} else {
			return false;
		}
	}

    public static void SetSpriteFrameName(GameObject obj, UISprite sprite, string name)
    {
		sprite.spriteName = name;
    }
	
}
