/*
 * Slides an object between its starting local position and an open position. Open and Closed
 * choose the target, and each physics step eases toward it.
 */
using UnityEngine;

public class Door : MonoBehaviour {
    public bool Opened;
    public bool RelativePosition;
    public Vector3 OpenedPos;
    Vector3 closedPos;
    [Range(0,1)]public float Speed = 0.01f;

	// Use this for initialization
	void Start () {
        closedPos = transform.localPosition;
	}
	public void Open()
    {
        Opened = true;
    }
    public void Closed()
    {
        Opened = false;
    }
	// Update is called once per frame
	void FixedUpdate () {
         // Each step covers Speed of the remaining gap, so 0.01 moves 1% per step and slows near
         // the end. RelativePosition treats OpenedPos as an offset.
         transform.localPosition = Vector3.Lerp(Opened ? (RelativePosition ? OpenedPos + closedPos : OpenedPos) : closedPos, transform.localPosition,1-Speed);
	}
}
