/*
 * Drops an active copy of ball every timer seconds, at a random x between left and right and at
 * the height of high, and parents each copy here. Enabling destroys earlier copies and restarts
 * the countdown.
 */
using UnityEngine;

public class SnowBallSpawn : MonoBehaviour
{
    public GameObject ball;
    public float timer;
    private float _timer;
    public Transform left;
    public Transform right;
    public Transform high;
    
    void OnEnable()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        _timer = timer;
    }

    void Update()
    {
        if(_timer <= 0)
        {
            GameObject tmp = Instantiate(ball, new Vector2(Random.Range(left.position.x, right.position.x),high.position.y), Quaternion.identity);
            tmp.SetActive(true);
            tmp.transform.SetParent(transform);
            _timer = timer;
        }
        else
        {
            _timer -= Time.deltaTime;
        }    
    }
}
