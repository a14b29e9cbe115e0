/*
 * Scrolls a roof left at the shared run speed once StartMove arrives. Its collider is off while
 * the player rises and on while it falls, so the player jumps up through it and lands on top.
 */
using UnityEngine;

public class Roof : MonoBehaviour {

	public GameObject Player;

	private bool onStage;

	private void Awake() {
	}

	// Update is called once per frame
	private void Update () {
		if (onStage) {
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);

			if( Player.rigidbody.velocity.y <= 0){
				collider.enabled = true;
			}else if(Player.rigidbody.velocity.y > 0){
				collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// スタート
	/// </summary>
	private void GameStart()
	{
		gameObject.active = false;
		DestroyRoof();
	}

	private void StartMove()
	{
		onStage = true;
	}

	private void DestroyRoof()
	{
		if(onStage)Destroy(gameObject);
	}

	private void BonusStart()
	{
		DestroyRoof();
	}
	private void BonusEnd()
	{
		DestroyRoof();
	}



}
