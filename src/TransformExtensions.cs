using UnityEngine;

/// <summary>
/// Sets one part of a transform's position and keeps the others.
/// </summary>
public static class TransformExtensions {

	public static void localPositionX(this Transform transform, float x)
	{
		Vector3 posi = transform.localPosition;
		posi.x = x;
		transform.localPosition = posi;
	}

	public static void localPositionY(this Transform transform, float y)
	{
		Vector3 posi = transform.localPosition;
		posi.y = y;
		transform.localPosition = posi;
	}

	public static void positionXY(this Transform transform, Vector3 xy)
	{
		transform.position = new Vector3(xy.x, xy.y, transform.position.z);
	}
}
