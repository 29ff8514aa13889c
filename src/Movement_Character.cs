using UnityEngine;

/// <summary>
/// Moves this player in the x/z plane from its two input axes while canmove is set; Ability_Throw
/// clears canmove while aiming and launches the other player through GetThrown.
/// </summary>
public class Movement_Character : MonoBehaviour
{
    public bool canmove = true;

    [SerializeField]
    private string mHorizontalAxis = "Horizontal_1";
    [SerializeField]
    private string mVerticalAxis = "Vertical_1";
    [SerializeField]
    private float mSpeed = 5f;

    private Rigidbody mRigidbody;

    private void Awake()
    {
        mRigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (canmove)
        {
            Vector3 Direction = new Vector3(Input.GetAxis(mHorizontalAxis), 0, Input.GetAxis(mVerticalAxis));
            mRigidbody.MovePosition(mRigidbody.position + Direction * mSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// The direction already carries the toss strength, so it becomes the velocity as it is.
    /// </summary>
    public void GetThrown(Vector3 direction)
    {
        mRigidbody.velocity = direction;
    }
}
