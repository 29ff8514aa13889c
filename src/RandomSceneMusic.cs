/*
 * Picks one clip at random on Awake; it only assigns the clip and does not play it.
 */
using UnityEngine;

public class RandomSceneMusic : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] MusicClips;

    private void Awake()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        // Integer Random.Range excludes the upper bound, so every index can be picked; an empty
        // array has no index to pick.
        audioSource.clip = MusicClips[Random.Range(0, MusicClips.Length)];
    }
}
