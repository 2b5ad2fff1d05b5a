/*
 * Plays audio IDs one after another on the system source. Play replaces any pending list, and
 * PlayNext reschedules itself through Invoke after each clip.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音连续播放控制器.
/// </summary>
public class SequencePlayAudio : MonoBehaviour
{
	/// <summary>
	/// 要连续播放的声音ID列表.
	/// </summary>
	private List<int> idList = new List<int> ();

	/// <summary>
	/// 播放声音数组.
	/// </summary>
	/// <param name="ids">Ids.</param>
	public void Play (int[] ids)
	{
		if (this.idList.Count != 0) {
			base.CancelInvoke ();
		}

		this.idList.Clear ();
		this.idList.AddRange (ids);
		this.PlayNext ();
	}

	/// <summary>
	/// 播放下一个声音.
	/// </summary>
	private void PlayNext ()
	{
		if (this.idList.Count == 0) {
			base.CancelInvoke ();
			return;
		}

		AudioPrototype audioPrototype = PrototypeManager.Instance.GetPrototype<AudioPrototype> (this.idList [0]);
		AudioClip clip = AudioManager.Instance.LoadAudio (this.idList [0]);
		AudioManager.Instance.PlaySystemAudio (clip, (ulong)audioPrototype.DelayTime);
		this.idList.RemoveAt (0);
		// Invoke finds PlayNext by name. For example, delay 0.5 with a 2-second clip schedules the
		// next ID after 2.5 seconds.
		base.Invoke ("PlayNext", audioPrototype.DelayTime + clip.length);
	}
}
