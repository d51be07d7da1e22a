/*
 * A simpler cactus. Any trigger entering marks it touched and shows green after tochTimer seconds.
 * Any trigger leaving clears the touch and hides green after untochTimer seconds. OnEnable only
 * restores the start position.
 */
using UnityEngine;

public class KaktusTutorial : MonoBehaviour
{
	public GameObject green;
	public bool toched;
	public float tochTimer;
	public float untochTimer;
	private float _tochTimer;
	private float _untochTimer;
	private Vector2 startpos;

	void Awake()
	{
		startpos = transform.position;
	}

	void OnEnable()
	{
		transform.position = startpos;
	}

    void Update()
    {
        if (toched == true)
        {
			if (_tochTimer <= 0)
			{
				if (green.activeInHierarchy == false)
				{
					green.SetActive(true);
				}
			}
			else
			{
				_tochTimer -= Time.deltaTime;
			}
        }
        else
        {
			if (_untochTimer <= 0)
			{
				if (green.activeInHierarchy == true)
				{
					green.SetActive(false);
				}
			}
			else
			{
				_untochTimer -= Time.deltaTime;
			}
        }
    }

	/// <summary>
	/// There is no tag check, so every collider counts. With two overlapping, the first one to
	/// leave clears toched.
	/// </summary>
	void OnTriggerEnter2D()
	{
		toched = true;
		_tochTimer = tochTimer;
	}

	void OnTriggerExit2D()
	{
		toched = false;
		_untochTimer = untochTimer;
	}
}
