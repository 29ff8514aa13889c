/*
 * Sets the background music pitch from how close the nearest player is to this object's collider,
 * read through an AnimationCurve. Players are found by tag once in Awake, so at least one must
 * exist by then.
 */
using UnityEngine;

public class FirewallMusicIntensifier : MonoBehaviour
{    
    [SerializeField]
    private AudioSource mBackgroundMusic;

    [SerializeField]
    private AnimationCurve mDistancePitchCurve;

    private Collider mCollider;

    private GameObject[] mPlayers;

    private void Awake()
    {
        mCollider = GetComponent<Collider>();
        mPlayers = GameObject.FindGameObjectsWithTag("Player");
    }

    private void Update()
    {
        Vector3 PlayerPos = mPlayers[0].transform.position;
        // ClosestPoint returns the player's own position when the player is inside the collider,
        // which makes the distance 0.
        Vector3 CPoint = mCollider.ClosestPoint(PlayerPos);
        float ClosestDistance = (PlayerPos - CPoint).magnitude;

        for (int i = 1; i < mPlayers.Length; ++i)
        {
            PlayerPos = mPlayers[i].transform.position;
            CPoint = mCollider.ClosestPoint(PlayerPos);
            float Distance = (PlayerPos - CPoint).magnitude;

            if (Distance < ClosestDistance)
            {
                ClosestDistance = Distance;
            }
        }

        // The curve's shape decides how the pitch changes as the nearest player gets closer.
        mBackgroundMusic.pitch = mDistancePitchCurve.Evaluate(ClosestDistance);
    }
}
