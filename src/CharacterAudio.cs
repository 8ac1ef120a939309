/*
 * Plays character sounds through one shared AudioSource: a random footstep, the work clip or the
 * recreational clip, each replacing the clip the source held.
 */
using UnityEngine;

public class CharacterAudio : MonoBehaviour
{
    public AudioClip[] Footsteps;
    public AudioClip WorkSound;
    public AudioClip RecSound;
    public AudioSource Source;

    private int index;
    private AudioClip ClipToPlay;

    private void Footstep()
    {
        // The int overload excludes its upper bound, so the index runs from 0 to Footsteps.Length
        // - 1.
        index = Random.Range(0, Footsteps.Length);

        ClipToPlay = Footsteps[index];

        Source.clip = ClipToPlay;
        Source.Play();
    }

    private void PlayWork()
    {
        ClipToPlay = WorkSound;

        Source.clip = ClipToPlay;
        Source.Play();
    }

    private void PlayRecreational()
    {
        ClipToPlay = RecSound;
        Source.clip = ClipToPlay;
        Source.Play();

    }
}
