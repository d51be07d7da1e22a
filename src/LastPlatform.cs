/*
 * End-of-level platform. When the player lands on it, it carries the player down, and after timer
 * seconds it records level progress and loads scene index 1. Enabling it resets its position and
 * flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LastPlatform : MonoBehaviour
{
    public SpriteRenderer fade;
    public bool end;
    public bool panel;
    public Vector2 startPos;
    public GameObject player;
    public GameObject fallingParticles;
    public GGMovement ggmove;
    public GameObject endLevelPanel;
    public Camera2DFollow camscr;
    public float timer;
    private float _timer;

    void Awake()
    {
        startPos = transform.localPosition;
    }
    void OnEnable()
    {
        _timer = timer;
        transform.localPosition = startPos;
        end = false;
        panel = false;
        fallingParticles.SetActive(false);
    }

    void Update()
    {
        if (end && !panel)
        {
            // The target is always 10 units below the current position, so the platform sinks at a
            // steady 10 units per second and never reaches it.
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, new Vector2(transform.localPosition.x, transform.localPosition.y-10), Time.deltaTime * 10);

            if (_timer <= 0)
            {
                // level only rises, to at least 1, while curlevel is set to 1 every time.
                if (PlayerPrefs.GetInt("level") < 1)
                {
                    PlayerPrefs.SetInt("level", 1);
                }
                PlayerPrefs.SetInt("curlevel", 1);
                SceneManager.LoadScene(1);
                
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject == player && !end)
        {
            ggmove.movin = false;
            ggmove.goright = 0;
            // Parenting the player makes it move with the sinking platform. The end flag keeps
            // this from running twice.
            player.transform.SetParent(this.transform);
            Aud.EndPlatformFalling();
            CameraShake.Shake(1f, 1f, CameraShake.ShakeMode.XY);
            fallingParticles.SetActive(true);
            camscr.yshift = 4f;
            camscr.xshift = 6f;
            end = true;
        }
    }
    void NextLevel()
    {
    }
}
