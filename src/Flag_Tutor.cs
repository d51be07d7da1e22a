/*
 * A component with no behaviour: Start and Update are empty.
 */
using UnityEngine;


public class Flag_Tutor : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
