/*
 * Lights one star per saved level of a character, so level 2 with three stars fills the first two
 * and leaves the last with star_icon2.
 */
using UnityEngine;

public class LevelStar : MonoBehaviour {

	public UISprite[] stars;
	
	public void setLevel(string number)
	{
		int level = DataManager.GetInstance().getCharaLevel(number);
		int starCount = 1;
		
		foreach(UISprite star in stars)
		{
			if(starCount <= level) star.spriteName = "star_icon";
			else star.spriteName = "star_icon2";
			starCount ++;
		}
	}
}
