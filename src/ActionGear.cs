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
        switch (numOfActionGear)
        {
            case 1:
                gear.transform.localPosition = Vector2.MoveTowards(gear.transform.localPosition, up.localPosition, speed * Time.deltaTime);
                break;
            case 2:
                gear.transform.localPosition = Vector2.MoveTowards(gear.transform.localPosition, right.localPosition, speed * Time.deltaTime);
                break;
            case 3:
                gear.transform.localPosition = Vector2.MoveTowards(gear.transform.localPosition, down.localPosition, speed * Time.deltaTime);
                break;
            case 4:
                gear.transform.localPosition = Vector2.MoveTowards(gear.transform.localPosition, left.localPosition, speed * Time.deltaTime);
                break;
        }
    }
}
