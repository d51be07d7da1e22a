using UnityEngine;

/// <summary>
/// Shakes the main camera: for duration seconds its Camera2DFollow displaces it by up to amount in x
/// and y, then it is back at its follow position.
/// </summary>
public class CameraShake
{
	public enum ShakeMode { XY }

	public static void Shake(float duration, float amount, ShakeMode mode)
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			return;
		}
		Camera2DFollow follow = cam.GetComponent<Camera2DFollow>();
		if (follow != null)
		{
			follow.shakeTime = duration;
			follow.shakeAmount = amount;
		}
	}
}
