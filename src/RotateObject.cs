/*
 * Spins an object by rotation degrees per second on each axis. If this object or a child has a
 * Rigidbody, the turn goes through MoveRotation on that body. Otherwise the transform is rotated
 * in the chosen space.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

    public string obstacleRotationName;

    public Vector3 rotation;

    public Space space;

    public Rigidbody childRB;

    void OnEnable()
    {
        
        // The lookup runs again on every enable and replaces any Rigidbody assigned in the
        // Inspector.
        childRB = GetComponentInChildren<Rigidbody>();
    }

    void Update()
    {
        if (childRB)
        {

            Vector3 displacement = rotation * Time.deltaTime;
            Quaternion deltaRotation = Quaternion.Euler(displacement);
            // Multiplying on the right applies the step in the body's local axes. For example,
            // rotation (0,90,0) at 0.02 seconds per frame turns 1.8 degrees each frame.
            childRB.MoveRotation(childRB.rotation * deltaRotation);
        }
        else
        {
            transform.Rotate(rotation * Time.deltaTime, space);
        }
    }

}
