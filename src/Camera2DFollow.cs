using UnityEngine;

/// <summary>
/// Main camera: follows target shifted by (xshift, yshift), smoothed by damping (seconds, 0 snaps).
/// While cat is false the centre stays inside [limXmin, limXmax] x [limYmin, limYmax]; while deadfall
/// is true it does not follow the target down. A camsize above 0 eases orthographicSize toward it.
/// </summary>
public class Camera2DFollow : MonoBehaviour
{
	public Transform target;
	public float damping;
	public float xshift, yshift;
	public float limXmin, limXmax, limYmin, limYmax;
	public bool cat;
	public bool deadfall;
	public float camsize;

	internal float shakeTime, shakeAmount;
	private Vector3 shakeOffset = new Vector3(0, 0, 0);
	private Camera cam;

	void Awake()
	{
		cam = GetComponent<Camera>();
	}

	void LateUpdate()
	{
		Vector3 pos = transform.position - shakeOffset;
		if (target != null)
		{
			float goalX = target.position.x + xshift;
			float goalY = target.position.y + yshift;
			if (deadfall && goalY < pos.y)
			{
				goalY = pos.y;
			}
			float t = damping > 0 ? Time.deltaTime / damping : 1;
			pos.x = Mathf.Lerp(pos.x, goalX, t);
			pos.y = Mathf.Lerp(pos.y, goalY, t);
			if (!cat)
			{
				pos.x = Mathf.Clamp(pos.x, limXmin, limXmax);
				pos.y = Mathf.Clamp(pos.y, limYmin, limYmax);
			}
		}
		if (camsize > 0 && cam != null)
		{
			cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, camsize, Time.deltaTime * 2);
		}
		shakeOffset = new Vector3(0, 0, 0);
		if (shakeTime > 0)
		{
			shakeTime -= Time.deltaTime;
			shakeOffset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
		transform.position = pos + shakeOffset;
	}
}
