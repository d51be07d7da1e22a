using UnityEngine;

/// <summary>
/// One movable gear of PanelGears. PSStart and PSStop show and hide its selection particles. While
/// GearButton holds numOfActionGear it moves the gear toward a limit marker, as Kran does with
/// numOfAction: 1 up, 2 right, 3 down, 4 left; 0 leaves it still.
/// </summary>
public class ActionGear : MonoBehaviour
{
    public int numOfActionGear;
    public ParticleSystem ps;
    public GameObject gear;
    public Transform up, right, down, left;
    public float speed;

    public void PSStart()
    {
        ps.Play();
    }

    public void PSStop()
    {
        ps.Stop();
    }

    void Update()
    {
        Transform target;
        switch (numOfActionGear)
        {
            case 1: target = up; break;
            case 2: target = right; break;
            case 3: target = down; break;
            case 4: target = left; break;
            default: return;
        }
        gear.transform.localPosition = Vector2.MoveTowards(gear.transform.localPosition, target.localPosition, speed * Time.deltaTime);
    }
}
