/*
 * Holds the last run's scores, set by PlayController, with Init zeroing them.
 */
using UnityEngine;

public static class Score {

    public static int distance;	// 距離スコア
    public static int star;		// 星スコア
    public static int total;		// トータルスコア

    public static void Init() {
		distance = 0;
		star = 0;
		total = 0;
    }
}
