// Stand-in for the review prompt component on the AskToReview object: ShowDialog prints that it
// asks the player for a review. No store page is opened.
using UnityEngine;

public class ReviewPrompt : MonoBehaviour
{
	void ShowDialog() => Debug.Log("[review] asks the player for a review");
}
