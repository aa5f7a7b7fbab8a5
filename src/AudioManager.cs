/*
 * Plays a clip through this object's AudioSource, choosing the first _clips entry whose name
 * matches.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private AudioClip[] _clips;

    public void Play(string name)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = System.Array.Find(_clips, clip => clip.name == name);
        source.Play();
    }
}
