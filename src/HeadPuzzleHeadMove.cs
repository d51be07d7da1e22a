/*
 * Slides mainGO horizontally by a given distance after Move is called, and puts it back at its
 * Awake position with motion off when re-enabled. PSplay adds particles, a stone sound and a
 * camera shake.
 */
using UnityEngine;

public class HeadPuzzleHeadMove : MonoBehaviour
{
    public Vector2 startpos;
    public GameObject mainGO;
    public ParticleSystem ps;

    public bool move;
    public float speed;

    private float _dist;
    private float _timer;
    public Animator anim;
    void Awake()
    {
        startpos = mainGO.transform.position;
    }
    private void OnEnable()
    {
        move = false;
        mainGO.transform.position = startpos;
    }
    public void PSplay()
    {
        ps.Play();
        Aud.Stone();
        CameraShake.Shake(0.5f, 0.8f, CameraShake.ShakeMode.XY);
    }
    public void Move(float dist)
    {
        // The target is an absolute x fixed at call time, e.g. x 3 with dist 4 gives 7.
        _dist = mainGO.transform.position.x + dist;
        _timer = 1.5f;
        move = true;
        anim.Play("HeadPuzzle");
    }

    void Update()
    {
        if(move)
        {
            // Lerp by deltaTime * speed covers a fraction of the remaining gap each frame, so
            // motion eases out and stops when the 1.5 s timer runs out, whether or not the target
            // is reached.
            mainGO.transform.position = new Vector2(Mathf.Lerp(mainGO.transform.position.x, _dist, Time.deltaTime * speed), mainGO.transform.position.y);

            if(_timer <= 0f)
            {
                move = false;
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
    }
}
