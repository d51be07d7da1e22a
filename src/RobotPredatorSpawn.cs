/*
 * Runs a timed robot wave: while spawnOn is set and the player is alive, Update counts _timerSpawn
 * down and calls PreSpawn at zero. PreSpawn reloads the delay from a tier picked by wave and
 * spawns one robot. Spawn advances wave and chooses either a ground robot at the left or right
 * marker or a flying robot on the border, each parented under pack. After the 150th spawn the wall
 * and run animators are set and spawning stops. OnEnable resets all of this and clears pack.
 */
using UnityEngine;

public class RobotPredatorSpawn : MonoBehaviour
{
    public int wave;
    public GGMovement scrGG;
    public bool spawnOn;
    public float timerSpawn;
    /// <summary>
    /// Spawn delays for waves 21-40, 41-60, 61-80, 81-100, 101-120 and 121-149; waves 0-20 use
    /// timerSpawn.
    /// </summary>
    public float t1, t2, t3, t4, t5, t6;
    
    float _timerSpawn;

    public GameObject flyingrobotpref;
    public GameObject leftrobotpref;
    public GameObject rightrobotpref;

    public Animator animWall;
    public Animator animVel;

    public Transform leftPos;
    public Transform upPos;
    public Transform rightPos;

    public Transform pack;

    void Awake()
    {

    }

    void OnEnable()
    {
        wave = 0;
        animWall.SetBool("up", false);
        spawnOn = false;
        _timerSpawn = timerSpawn;
        animWall.SetBool("up", false);
        animVel.SetBool("run", false);

        // Destroy is deferred to the end of the frame, so destroying the spawned robots does not
        // disturb this iteration over pack.
        foreach (Transform monster in pack)
        {
            Destroy(monster.gameObject);
        }
    }

    void Update()
    {
        if (spawnOn)
        {
            if (!scrGG.dead)
            {
                if (_timerSpawn <= 0)
                {
                    PreSpawn();
                }
                else
                {
                    _timerSpawn -= Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// The delay set here is the wait before the next spawn. Calls made with wave 0 to 149 each
    /// spawn once. The call made at 149 raises wave to 150 inside Spawn, so the check below ends
    /// the wave in that same call, after 150 robots.
    /// </summary>
    public void PreSpawn()
    {
        if (wave <= 20)
        {
            _timerSpawn = timerSpawn;
            Spawn(Random.Range(1, 4));
        }
        else if (wave >= 21 && wave <= 40)
        {
            _timerSpawn = t1;
            Spawn(Random.Range(1, 4));
        }
        else if (wave >= 41 && wave <= 60)
        {
            _timerSpawn = t2;
            Spawn(Random.Range(1, 4));
        }
        else if (wave >= 61 && wave <= 80)
        {
            _timerSpawn = t3;
            Spawn(Random.Range(1, 4));
        }
        else if (wave >= 81 && wave <= 100)
        {
            _timerSpawn = t4;
            Spawn(Random.Range(1, 4));
        }
        else if (wave >= 101 && wave <= 120)
        {
            _timerSpawn = t5;
            Spawn(Random.Range(1, 4));
        }
        else if (wave >= 121 && wave <= 149)
        {
            _timerSpawn = t6;
            Spawn(Random.Range(1, 4));
        }
        if (wave == 150)
        {
            animWall.SetBool("up", true);
            animVel.SetBool("run", true);
            spawnOn = false;
        }
    }

    public void Spawn(int x)
    {
        wave++;
        // x is 1, 2 or 3 because the int Random.Range excludes its upper bound. That gives a
        // ground robot with chance 1/3, split evenly between left and right, and otherwise a
        // flying robot.
        switch (x)
        {
            case 1:
                int r = Random.Range(1, 3);
                if (r == 1)
                {
                    SpawnLeftRobot();
                }
                else
                {
                    SpawnRightRobot();
                }
                break;
            case 2:
                SpawnFlyingRobot();
                break;
            case 3:
                SpawnFlyingRobot();
                break;
        }
    }

    Vector2 spawnPoint;

    public void SpawnFlyingRobot()
    {
        int s = Random.Range(1,4);
        switch (s)
        {
            case 1:
                // Case 1 uses the left edge, 2 the top edge and 3 the right edge; the free
                // coordinate is drawn between the edge markers.
                spawnPoint = new Vector2(leftPos.position.x, Random.Range(leftPos.position.y, upPos.position.y));
                break;
            case 2:
                spawnPoint = new Vector2(Random.Range(leftPos.position.x, rightPos.position.x), upPos.position.y);
                break;
            case 3:
                spawnPoint = new Vector2(rightPos.position.x, Random.Range(rightPos.position.y, upPos.position.y));
                break;
        }
        GameObject a = Instantiate(flyingrobotpref, spawnPoint, Quaternion.identity);
        a.transform.SetParent(pack);
        a.SetActive(true);
    }

    public void SpawnLeftRobot()
    {
        GameObject a = Instantiate(leftrobotpref, leftPos.position, Quaternion.identity);
        a.transform.SetParent(pack);
        a.SetActive(true);
        a.GetComponent<LittleRobot>().distForFire = Random.Range(15, 20);
    }

    public void SpawnRightRobot()
    {
        GameObject a = Instantiate(rightrobotpref, rightPos.position, Quaternion.identity);
        a.transform.SetParent(pack);
        a.SetActive(true);
        a.GetComponent<LittleRobot>().distForFire = Random.Range(15, 20);
    }
}
