// Stand-in for the car controller asset's AI controller (RCCAICarController): no driving; at Start
// it makes its engine sound, as the controller does.
using UnityEngine;

public class RCCAICarController : MonoBehaviour
{
	public AudioClip engineClip;
	public float engineVolume = 0.6f;
	AudioSource engineSound;

	void Start()
	{
		engineSound = RCCCreateAudioSource.NewAudioSource(gameObject, "Engine Sound", 5, engineVolume, engineClip, true, true, false);
	}
}
