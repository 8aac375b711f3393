/*
 * Holds one audio mixer group that is set from outside; the class has no methods of its own.
 */
using UnityEngine;
using UnityEngine.Audio;

public class GlobalAudioMixer : MonoBehaviour
{
    public AudioMixerGroup Gam;
}
