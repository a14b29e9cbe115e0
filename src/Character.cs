/*
 * Shared jump and landing behaviour for the player and its followers. CharaSetting caches the
 * sprite components and derives the jump and spin frame names from baseName. jump counts
 * consecutive jumps, sets an upward velocity from PlayController.jumpValue, and picks a frame and
 * an effect for each jump. land undoes the spin and restarts the run animation. CharaSetting must
 * run before jump or land, since both use the cached components.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {
	
	protected UISpriteAnimation spriteAnimation;
	protected UISprite sprite;
	protected int jumpCount;

	/// <summary>
	/// jump後に使うスプライト。
	/// </summary>
	public string baseName;
	public string fixedName;
	public string jumpSpriteFrameName;				//jump後に使う画像名
	public const string ROTATE_SPRITE_FRAME_NAME = "twoJump_";				//jump後に使う画像名
	public string rotateSpriteFrameName;				//jump後に使う画像名
	public GameObject JumpEffect1;
	public GameObject JumpEffect2;
	public Vector3 Adjust;

	/// <summary>
	/// キャラクター用の画像名、クリップ名を決める。
	/// </summary>
	public void CharaSetting(){

		sprite = gameObject.GetComponent<UISprite>();
		spriteAnimation = gameObject.GetComponent<UISpriteAnimation>();
		spriteAnimation.namePrefix = baseName;
		// For a baseName of x this gives the frame x_2 and, on the next line, the spin frame
		// twoJump_x.
		jumpSpriteFrameName = baseName + "_2";
		rotateSpriteFrameName = ROTATE_SPRITE_FRAME_NAME + baseName;
	}

	/// <summary>
	/// ジャンプ
	/// </summary>
	protected void jump()	{
		jumpCount++;
		spriteAnimation.enabled = false;

		Vector3 velocity = new Vector3(0, PlayController.jumpValue, 0);
		// Each jump starts from the same upward speed, whatever the current fall speed.
		rigidbody.velocity = velocity;
		string spriteName = null;
		switch(jumpCount){
		case 1:
			Debug.Log("JUMP 1");
			spriteName = jumpSpriteFrameName;
			StartCoroutine(JumpAndVanishEffect(JumpEffect1));
			break;
		case 2:
			Debug.Log("JUMP 2");
			spriteName = rotateSpriteFrameName;
			// The second and third jumps start a looping spin that runs until land stops the
			// tween.
			rotate();
			StartCoroutine(JumpAndVanishEffect(JumpEffect2));
			break;
		case 3:
			Debug.Log("JUMP 3");
			spriteName = rotateSpriteFrameName;
			rotate();
			StartCoroutine(JumpAndVanishEffect(JumpEffect2));
			break;
		default:
			break;
		}
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect();
	}

	/// <summary>
	/// プレイヤーがジャンプする時と、
	/// ヘンチマンが入れ替わる時にエフェクトを表示させる
	/// </summary>
	/// <returns>The and vanish effect.</returns>
	/// <param name="effect">Effed.</param>
	private IEnumerator JumpAndVanishEffect(GameObject effect)
	{
		// The player tag is checked first, so the Henchman lookup only runs for other objects. A
		// follower not yet in FOLLOWING shows no effect, though the effect is still switched off
		// after 0.15 seconds.
		if(gameObject.tag.Equals("Player") ||
		   gameObject.GetComponent<Henchman>().status == Henchman.HENCHMAN_STATUS.FOLLOWING)
		{
			effect.SetActiveRecursively(true);
			effect.transform.position = gameObject.transform.position;
		}
		yield return new WaitForSeconds(0.15f);
		effect.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 回転
	/// </summary>
	protected void rotate()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", transform.rotation.z - 180f, "time", 0.1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}

	/// <summary>
	/// 着地
	/// </summary>
	protected void land()		{
		if (GameMaster.IsGameOver()) {
			return;
		}
		iTween.Stop(gameObject);
		transform.rotation = Quaternion.Euler(Vector3.zero);
		spriteAnimation.enabled = true;
		jumpCount = 0;
	}
}
