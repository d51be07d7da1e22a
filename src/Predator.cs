/*
 * Turns a gun toward the mouse or the stick and fires copies of laserpref at most every 0.125
 * seconds. This happens while a Player-tagged collider is in the trigger and the GGMovement in
 * scrGG is not dead. Entering also switches on scrSpawn.spawnOn and saves the animator "state"
 * before setting it to -1; leaving restores the saved value. Separately, one of eight panels is
 * shown at random each time _timerPan runs out.
 */
using UnityEngine;

public class Predator : MonoBehaviour
{
    public GameObject gun;
    public GameObject laserpref;
    public Camera currentCamera;
    /// <summary>
    /// Cast to int and added to the mouse aim angle; the enum values are degrees.
    /// </summary>
    public spriteRotation initialRotation;

    private Vector2 _direction;
    private Vector2 _mousePosition;
    private Transform _transform;
    private float _angle;
    public float currentState;

    public Animator anim;

    public bool panelOn;

    public GameObject pan1,
                      pan2,
                      pan3,
                      pan4,
                      pan5,
                      pan6,
                      pan7,
                      pan8;

    public GameObject curs;

    /// <summary>
    /// _timerPan counts down, and timerPan is the period it is reset to.
    /// </summary>
    public float _timerPan;
    public float timerPan;

    /// <summary>
    /// Shot cooldown. Fire sets it to 0.125, and Update lowers it only while the panel is active
    /// and the player is alive.
    /// </summary>
    public float timerShoot;

    public RobotPredatorSpawn scrSpawn;
    public GGMovement scrGG;

    public Transform target;

    public enum spriteRotation
    {
        up = -90,
        right = 0,
        down = 90,
        left = 180
    }

    /// <summary>
    /// Caches the gun's transform and falls back to Camera.main when no camera is assigned.
    /// </summary>
    private void Awake()
    {
        _transform = gun.transform;
        if (!currentCamera)
        {
            currentCamera = Camera.main;
        }

    }

    private void OnEnable()
    {
        panelOn = false;
        _timerPan = timerPan;
        curs.SetActive(false);
        Cursor.visible = true;
    }

    void Update()
    {
        if (panelOn && !scrGG.dead)
        { 
            // Any non-zero "Hor" or "Ver" axis switches to stick aiming, which also fires
            // automatically; otherwise the mouse aims and the left button fires.
            if (Input.GetAxis("Hor") == 0 && Input.GetAxis("Ver") == 0)
            {
                _mousePosition = currentCamera.ScreenToWorldPoint(Input.mousePosition);
                _direction = (_mousePosition - (Vector2)_transform.position).normalized;

                // Atan2 gives the direction's angle from +x. Example: a direction of (0, 1) gives
                // 90, and adding initialRotation up (-90) gives a rotation of 0.
                _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + (int)initialRotation;

                _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);

                if (Input.GetMouseButton(0) )
                {
                    if (timerShoot <= 0)
                    {
                        Fire();
                    }
                }

                if (timerShoot > 0)
                {
                    timerShoot -= Time.deltaTime;
                }
                curs.transform.position = _mousePosition;
            }
            else
            {
                // Stick aim example: with Hor 0 and Ver 1, Atan2(0, 1) is 0, and the -90 offset
                // gives -90 degrees.
                _angle = Mathf.Atan2(-Input.GetAxis("Hor"), (Input.GetAxis("Ver"))) * Mathf.Rad2Deg + -90f;

                _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
                if (timerShoot <= 0)
                {
                    Fire();
                }
                if (timerShoot > 0)
                {
                    timerShoot -= Time.deltaTime;
                }
                // In stick mode the on-screen cursor sits on target instead of following the
                // mouse.
                curs.transform.position = target.position;
            }
        }

        if (_timerPan <= 0)
        {
            PanelChange();
        }
        else
        {
            _timerPan -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Clones laserpref at laserpref's own position and rotation, so that object must sit where
    /// shots should start. The clone is activated explicitly and the cooldown restarts.
    /// </summary>
    public void Fire()
    {
        //shooting
        GameObject go = Instantiate(laserpref, laserpref.transform.position, laserpref.transform.rotation);
        go.SetActive(true);
        timerShoot = 0.125f;
    }

    /// <summary>
    /// Resets the countdown, hides all eight panels and shows one. Range(1, 9) with int bounds
    /// returns 1 to 8, so exactly one case matches.
    /// </summary>
    public void PanelChange()
    {
        _timerPan = timerPan;
        pan1.SetActive(false);
        pan2.SetActive(false);
        pan3.SetActive(false);
        pan4.SetActive(false);
        pan5.SetActive(false);
        pan6.SetActive(false);
        pan7.SetActive(false);
        pan8.SetActive(false);
        int n = UnityEngine.Random.Range(1, 9);

        switch (n)
        {
            case 1:
                pan1.SetActive(true);
                break;
            case 2:
                pan2.SetActive(true);
                break;
            case 3:
                pan3.SetActive(true);
                break;
            case 4:
                pan4.SetActive(true);
                break;
            case 5:
                pan5.SetActive(true);
                break;
            case 6:
                pan6.SetActive(true);
                break;
            case 7:
                pan7.SetActive(true);
                break;
            case 8:
                pan8.SetActive(true);
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            panelOn = true;
            curs.SetActive(true);
            // The current animator state is saved so that leaving the trigger can put it back.
            currentState = anim.GetFloat("state");
            anim.SetFloat("state", -1f);
            if (!scrSpawn.spawnOn)
            {
                // Spawning is switched on here but never switched off in this class.
                scrSpawn.spawnOn = true;
            }
            Cursor.visible = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            curs.SetActive(false);
            panelOn = false;
            anim.SetFloat("state", currentState);
            Cursor.visible = true;
        }
    }
}
