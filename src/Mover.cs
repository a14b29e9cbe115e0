/*
 * Scrolls this object left each frame; objects tagged LayerSky move at 30 percent speed, while all
 * others move at full speed and send their negated x to Play as AddScoreDistance.
 */
using System;
using UnityEngine;

/// <summary>
/// 動くオブジェクト達
/// </summary>
public class Mover : MonoBehaviour {
	public GameObject Play;
	
	void Update ()
	{
		//左へ動く
		if(this.gameObject.tag.Equals("LayerSky"))
		{
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime * 0.3f);
		}
		else
		{
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
			Play.SendMessage("AddScoreDistance",this.gameObject.transform.localPosition.x * -1);
		}
	}
}
