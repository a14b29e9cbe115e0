/*
 * Shows which characters can be played each time the character-select panel is enabled, and again
 * after an unlock or level-up. Each button gets a sprite and a click handler: OnConfirm for a
 * playable character, OnRelease for a locked one. The secret button opens only when none of the
 * listed characters is locked.
 */
using UnityEngine;

public class CharaSelect : MonoBehaviour {
	
	public UISprite[] charaButton;
	public UISprite secret;
	public GameObject getParticle;
	
	public Player player;

	void OnEnable () {
		// A time scale of 0 is set back to 1 before the buttons are refreshed.
		if(Time.timeScale == 0) Time.timeScale = 1;
		checkRelease();
	}
	
	void checkRelease()
	{
		int secretCount = 0;
		
		// Each refresh resets the player to chara1; CharaChangeAndStart later sets the chosen
		// character.
		player.baseName = "chara1";
		player.fixedName = "chara1";
		
		foreach(UISprite chara in charaButton){
			GameObject lvObject = chara.transform.parent.FindChild("Lv").gameObject;
			
			// Tag "1" is always playable. Any other tag counts as locked when ConfirmGetChara
			// returns true for it: the button gets the _cannat sprite, is routed to OnRelease and
			// adds one to secretCount.
			if(chara.tag == "1" || !DataManager.GetInstance().ConfirmGetChara(chara.tag))
			{
				chara.spriteName = "charaselect"+chara.tag;
				chara.transform.parent.GetComponent<UIButtonMessage>().functionName = "OnConfirm";
				lvObject.SetActive(true);
				lvObject.SendMessage("setLevel",chara.tag);
				
			}
			else
			{
				chara.spriteName = "charaselect"+chara.tag+"_cannat";
				chara.transform.parent.GetComponent<UIButtonMessage>().functionName = "OnRelease";
				lvObject.SetActive(false);
				secretCount++;
			}
		}

		GameObject lvSecretObject = secret.transform.parent.FindChild("Lv").gameObject;
		
		// For example, if one of the buttons is still locked, secretCount is 1 and the secret
		// button's collider is switched off so it cannot be tapped.
		if(secretCount == 0)
		{
			secret.transform.parent.GetComponent<BoxCollider>().enabled = true;
			
			secret.spriteName = "charaselect8";
			secret.transform.parent.GetComponent<UIButtonMessage>().functionName = "OnConfirm";
			lvSecretObject.SetActive(true);
			lvSecretObject.SendMessage("setLevel","8");
		}
		else
		{
			secret.transform.parent.GetComponent<BoxCollider>().enabled = false;
			
			secret.spriteName = "charaselect8_secret";
			lvSecretObject.SetActive(false);
		}
	}
	
	void particleStart(Vector3 posi)
	{
		// Refreshes the buttons first so the changed button shows its new state, then emits the
		// particles at that button's position.
		checkRelease();
		
		getParticle.transform.positionXY(posi);
		getParticle.transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Emit(25);
		getParticle.transform.FindChild("ParticleSystem/ParticleSystem2").GetComponent<ParticleSystem>().Emit(1);
	}
}
