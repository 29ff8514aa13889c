/*
 * Moves a Rigidbody at constant speed along a fixed direction each physics step, warning on wake
 * if the speed or direction is unusable.
 */
using UnityEngine;

public class FireWallMovement : MonoBehaviour
{
    [SerializeField]
    private Vector3 movementDirection = Vector3.forward;
    [SerializeField]
    private float movementSpeed = 5;

    private Rigidbody myRigidbody;

    void Awake() {
        myRigidbody = this.GetComponent<Rigidbody>();

        if (movementSpeed <= 0) {
            Debug.Log(this.name + "'s movement speed is set to 0. Set it to something better!!! Asshole...");
        }

        if (movementDirection == Vector3.zero) {
            Debug.Log(this.name + "'s movement direction is set to a null vector. The wall need a direction in order to move!");
        }
        else {
            // Normalized so that movementSpeed alone sets units per second.
            movementDirection.Normalize();
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, deltaTime is the fixed step: speed 5 at 0.02 s moves 0.1 per step.
        myRigidbody.MovePosition(myRigidbody.position + (movementDirection * movementSpeed) * Time.deltaTime);
    }
}
