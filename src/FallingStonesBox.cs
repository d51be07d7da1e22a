/*
 * Every timer±0.3 seconds, visits the next stone in stones in round-robin order and, if it is
 * inactive, activates it with a swish sound. An already active stone is skipped for that tick, and
 * no other stone is tried in its place. OnEnable hides every stone.
 */
using System.Collections;
using UnityEngine;

public class FallingStonesBox : MonoBehaviour
{
    public GameObject[] stones;
    public int size;
    public float curtimer;
    public float timer;
    public int n;


    // Start is called before the first frame update
    void Start()
    {
        size = stones.Length;
    }

    private void OnEnable()
    {
        foreach (var stone in stones)
        {
            stone.SetActive(false);
        }
    }
    public IEnumerator Fall()
    {
        // Wraps the index, so with 4 stones the visits go 0, 1, 2, 3, 0.
        if (n == size)
        {
            n = 0;
        }
        if (!stones[n].activeInHierarchy)
        {
            stones[n].SetActive(true);
            Aud.RockSwish(1f);
            n++;
        }
        else
        {
            n++;
        }
        // All the work happens before this yield, so each step completes inside the StartCoroutine
        // call.
        yield return null;

    }

    // Update is called once per frame
    void Update()
    {
        if (curtimer <= 0f)
        {
            StartCoroutine("Fall");
            curtimer = Random.Range(timer - 0.3f, timer + 0.3f);
        }
        else
        {
            curtimer -= Time.deltaTime;
        }

    }
}
