// Stand-ins for the ad services: the ad icon (NendAdIcon) and the exit / on-demand ad
// (AidController). They print what they would show; no ad is fetched or shown.
using UnityEngine;

public class NendAdIcon
{
	public static NendAdIcon Instance = new NendAdIcon();

	public void Show() => Debug.Log("[ad icon] shown");
	public void Hide() => Debug.Log("[ad icon] hidden");
}

public class AidController
{
	public static AidController instance = new AidController();

	public void OnExit() => Debug.Log("[exit ad] shown");
	public void OnDemand() => Debug.Log("[on-demand ad] shown");
}
