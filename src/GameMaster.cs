/*
 * Holds game-wide static state: the current play status and the chosen character and its level,
 * readable from any script without an instance. The status changes only through GamePlay,
 * GamePause and GameOver, and is tested with the three Is methods.
 */
using UnityEngine;

/// <summary>
/// ゲームマスタ
/// </summary>
public static class GameMaster{

	///----------
	/// ゲーム状況
	///----------
	/// <summary>
	/// The type of the game status.
	/// </summary>
	public enum GameStatusType{
		Play,
		Pause,
		Over, 
	}
	
	/// <summary>
	/// The game status.
	/// </summary>
	public static GameStatusType GameStatus;
	public static int SelectCharacter;
	public static int SelectCharacterLevel;

	/// <summary>
	/// スライドコントロール
	/// </summary>
	public static void setSelectChara(int num)
    {
		SelectCharacter = num;
    }
	public static int getSelectChara()
    {
		return SelectCharacter;
    }

	public static void setSelectCharaLv(int lv)
    {
		SelectCharacterLevel = lv;
    }

	public static int getSelectCharaLv()
    {
		return SelectCharacterLevel;
    }
	//分かりやすくステータスの変更をしたいので関数化
	public static void GamePlay() {
		GameStatus = GameStatusType.Play;	
	} 
	
	public static void GamePause() {
		GameStatus = GameStatusType.Pause;
	}
	
	public static void GameOver() {
		GameStatus = GameStatusType.Over;
	}
	/// <summary>
	/// Until a setter runs, GameStatus holds its default value, Play, the first enum member, so
	/// IsPlay is already true.
	/// </summary>
	public static bool IsPlay() {
		return GameStatusType.Play == GameStatus;
	}
	
	public static bool IsPause() {
		return GameStatusType.Pause == GameStatus;
	}
	
	public static bool IsGameOver() {
		return GameStatusType.Over == GameStatus;
	}
}
