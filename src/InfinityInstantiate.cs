/*
 * Reactivates prefabBox whenever it has been inactive for timer seconds, and keeps doing so for as
 * long as this component is enabled.
 */
using UnityEngine;

public class InfinityInstantiate : MonoBehaviour
{
    public GameObject prefab;
    public GameObject prefabBox;
    public float timer;
    private float _timer;

    void OnEnable()
    {
        _timer = timer;
        
    }


    void Update()
    {
        if(!prefabBox.activeInHierarchy )
        {
            if (_timer <= 0)
            {
                prefabBox.SetActive(true);
                // The countdown is reset for the next time the box is deactivated.
                _timer = timer;
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
    }
}
