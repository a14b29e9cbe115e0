/*
 * Keeps the player's coins, owned characters, character levels, high score, play count and
 * character growth count in PlayerPrefs, reached through one shared instance that GetInstance
 * creates on first use. Every setter writes and then calls PlayerPrefs.Save straight away. The two
 * purchase methods check the balance, subtract the cost through addMyCoins, then record the
 * ownership or the level step, so a purchase either spends and grants together or changes nothing.
 */
using UnityEngine;

/// <summary>
/// データマネジャー
/// </summary>
public class DataManager {
    private static DataManager _instance = null;

    public DataManager() {
    }

    //インスタンス取得
    public static DataManager GetInstance () {
        if (_instance == null) {
            _instance = new DataManager ();
        }
        return _instance;
    }

    //コイン取得
    public int getMyCoins()
    {
        int coin = PlayerPrefs.GetInt ("mycoins", 0);
        return coin;
    }
    //コイン加算
    public void addMyCoins(int coin)
    {
        int mycoin = PlayerPrefs.GetInt ("mycoins", 0);
        // A negative coin lowers the balance, which is how the purchase methods spend: 300 stored
        // plus a cost of 120 passed as -120 stores 180.
        PlayerPrefs.SetInt ("mycoins", mycoin + coin);
        PlayerPrefs.Save ();
    }

    //キャラGET
    public bool enoughGetCharaCoins(int coin , string number)
    {
        int mycoin = PlayerPrefs.GetInt ("mycoins", 0);
        // A cost equal to the balance is accepted: 100 coins buys a 100-coin character and leaves
        // 0. When the balance is short, nothing is written.
        if (mycoin >= coin) {
            this.addMyCoins (coin * -1);
            this.setGetChara (number);
            return true;
        }
        Debug.Log ("need coin : " + coin);
        return false;
    }

    //キャラレベルアップ
    public bool enoughLevelUPCoins(int coin , string number)
    {
        int mycoin = PlayerPrefs.GetInt ("mycoins", 0);
        if (mycoin >= coin) {
            this.addMyCoins (coin * -1);
            this.charaLevelUp (number);
            return true;
        }
        Debug.Log ("need coin : " + coin);
        return false;
    }

    //キャラGETのConfirm
    public bool ConfirmGetChara(string number)
    {
        // Returns true while the character is not yet owned: a missing key or 0 gives true, and
        // the 1 written by setGetChara gives false.
        int mycharaconfirm = PlayerPrefs.GetInt ("confirmcharacter" + number, 0);
        if (mycharaconfirm == 0) {
            return true;
        }
        return false;
    }

    //キャラを取得
    public void setGetChara(string number)
    {
        PlayerPrefs.SetInt ("confirmcharacter" + number, 1);
        PlayerPrefs.Save ();
    }
    //キャラLv取得
    public int getCharaLevel(string number)
    {
        // Levels default to 1, so the first charaLevelUp on a new character stores 2.
        int charaLevel = PlayerPrefs.GetInt ("levelchara" + number, 1);
        return charaLevel;
    }
    //キャラレベルアップ
    public void charaLevelUp(string number)
    {
        int level = getCharaLevel(number);
        level++;
        PlayerPrefs.SetInt ("levelchara" + number, level);
        PlayerPrefs.Save ();
    }

    //ハイスコア
    public int GetHiscore () {
        int score = PlayerPrefs.GetInt ("hiscore", 0);
        return score;
    }
    public void SetHiscore (int score) {
        // Stores the value as given, without comparing it to the current high score.
        PlayerPrefs.SetInt ("hiscore", score);
        PlayerPrefs.Save ();
    }
    //プレイ回数
    public int GetPlayCount () {
        int count = PlayerPrefs.GetInt ("playcount", 0);
        return count;
    }
    public void SetPlayCount (int count) {
        PlayerPrefs.SetInt ("playcount",count);
        PlayerPrefs.Save ();
    }
    //キャラ成長数
    public int GetCharacterCount () {
        int count = PlayerPrefs.GetInt ("charactercount", 0);
        return count;
    }
    public void SetCharacterCount (int count) {
        PlayerPrefs.SetInt ("charactercount",count);
        PlayerPrefs.Save ();
    }
}
