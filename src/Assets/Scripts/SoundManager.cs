/*
 * Plays effect clips from Global.sfx at per-clip volumes. SetVolumes must run first and sets every
 * volume to 0.5, and muting skips playback.
 */
using UnityEngine;

public class SoundManager {
	public static float[] volumes;

	public static void SetVolumes()
	{
		volumes = new float[Global.sfx.Count];
		for (int i = 0; i < volumes.Length; i++)
			volumes [i] = 0.5f;
	}

	public static void PlaySound(AudioSource audio, int index)
	{
		if (!Global.bMute) {
			audio.PlayOneShot (Global.sfx [index], volumes [index]);
		}
	}
}
