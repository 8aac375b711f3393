/*
 * Creates a child object with a 3D AudioSource routed to the scene's GlobalAudioMixer group,
 * optionally playing it and scheduling its removal.
 */
using UnityEngine;

public class RCCCreateAudioSource : MonoBehaviour {

	public static AudioSource NewAudioSource (GameObject go, string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {
		
		// Create a new empty game object with an AudioSource.
		GameObject audioSourceGameObject = new GameObject(audioName);
		audioSourceGameObject.transform.position = go.transform.position;
		audioSourceGameObject.transform.rotation = go.transform.rotation;
        audioSourceGameObject.transform.parent = go.transform;

		// Needs a scene object named GlobalAudioMixer; if absent, Find returns null and this line
		// throws.
		GlobalAudioMixer mixer = GameObject.Find("GlobalAudioMixer").GetComponent<GlobalAudioMixer>();

		audioSourceGameObject.AddComponent<AudioSource> ();
		audioSourceGameObject.GetComponent<AudioSource> ().minDistance = minDistance;
		audioSourceGameObject.GetComponent<AudioSource> ().outputAudioMixerGroup = mixer.Gam;
		audioSourceGameObject.GetComponent<AudioSource> ().volume = volume;
		audioSourceGameObject.GetComponent<AudioSource> ().clip = audioClip;
		audioSourceGameObject.GetComponent<AudioSource> ().loop = loop;
		// Fully 3D, so volume falls off beyond minDistance.
		audioSourceGameObject.GetComponent<AudioSource> ().spatialBlend = 1f;


		if (playNow)
			audioSourceGameObject.GetComponent<AudioSource> ().Play ();

		// The delay counts from this call, so a 2-second clip is removed 2 seconds later even when
		// it was never played.
		if (destroyAfterFinished) {
			if (audioClip) {
				Destroy (audioSourceGameObject, audioClip.length);
			} else {
				// With no clip there is no length to wait for, so removal happens at the end of
				// this frame.
				Destroy (audioSourceGameObject);
			}
		}

        audioSourceGameObject.transform.SetParent(go.transform);

        return audioSourceGameObject.GetComponent<AudioSource>();
		
	}
}
