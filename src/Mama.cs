/*
 * Swaps the mother sprite animation between its normal and running look. Awake saves the prefix
 * and frame rate set in the scene, GigantStart applies runNamePrefix and runFramerate, and
 * GameStart and GigantEnd restore the saved values.
 */
using UnityEngine;

public class Mama : MonoBehaviour {
	public string runNamePrefix;
	public int runFramerate;

	private UISpriteAnimation spriteAnimation;

	private string defaultNamePrefix;
	private int defaultFramerate;

	
	// Use this for initialization
	private void Awake () {
		spriteAnimation = gameObject.GetComponent<UISpriteAnimation> ();
		defaultNamePrefix = spriteAnimation.namePrefix;
		defaultFramerate = spriteAnimation.framesPerSecond;
	}

	private void GameStart()
	{
		spriteAnimation.namePrefix = defaultNamePrefix;
		spriteAnimation.framesPerSecond = defaultFramerate;
	}

	private void GigantStart()
	{
		spriteAnimation.namePrefix = runNamePrefix;
		spriteAnimation.framesPerSecond = runFramerate;
	}

	private void GigantEnd()
	{
		spriteAnimation.namePrefix = defaultNamePrefix;
		spriteAnimation.framesPerSecond = defaultFramerate;
	}
}
