/*
 * Rotates this object each frame to point at the mouse or at objectFollow, using currentCamera,
 * which falls back to Camera.main if it is unset.
 */
using UnityEngine;

public class EyesFollow : MonoBehaviour
{
    public bool mouseFollow;
    public GameObject objectFollow;
    public Camera currentCamera;
    public spriteRotation initialRotation;

    private Vector2 _direction;
    private Vector2 _mousePosition;
    private Transform _transform;
    private float _angle;
    
    /// <summary>
    /// Each value is an offset in degrees added to the aim angle, naming the way the sprite faces
    /// when unrotated.
    /// </summary>
    public enum spriteRotation { up = -90, right = 0, down = 90, left = 180 }

    void Start() {
        _transform = transform;                                                
        if (!currentCamera){        
			currentCamera = Camera.main;
		}
    }
    void Update()
    {
        if (mouseFollow)        {
            _mousePosition = currentCamera.ScreenToWorldPoint(Input.mousePosition);
            _direction = (_mousePosition-(Vector2)_transform.position).normalized;        
            // Atan2 gives the direction's angle from the x axis. With up (-90), a target straight
            // above gives 90 - 90 = 0, so a sprite drawn facing up needs no turn.
            _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + (int)initialRotation;
            _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);   }
        else {
            _direction = (Vector2)objectFollow.transform.position - (Vector2)_transform.position;
            _direction.Normalize();
            _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + (int)initialRotation;
            _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);   
        }
    }
}
