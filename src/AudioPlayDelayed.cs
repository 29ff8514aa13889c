/*
 * Starts this object's AudioSource on Awake after mDelay seconds.
 */
using UnityEngine;

public class AudioPlayDelayed : MonoBehaviour
{
    [SerializeField]
    private float mDelay;
    
    private void Awake()
    {
        GetComponent<AudioSource>().PlayDelayed(mDelay);
    }
}
