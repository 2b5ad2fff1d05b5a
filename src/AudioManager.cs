/*
 * Plays game sound through AudioSource components that Load adds to the Game object: one looping
 * background source, one system (voice) source, three environmental sources and one UI source.
 * Callers pass a prototype ID. PlayGameAudio looks up its AudioPrototype, picks a source by the
 * prototype's Type, and loads the clip from Resources under the background or effect folder. Two
 * on/off flags stop new sound from starting in each group. Remembered IDs skip repeat requests for
 * the same background music or the same important environmental sound. Load must run before any
 * play, pause, mute or volume call, because every source reference is null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using System;

public class AudioManager
{
	/// <summary>
	/// Count of environmental sources built by Init. Ordinary effects alternate between slots 0 and
	/// 1, and important ones always use slot 2, so the routing and volume code needs at least
	/// three.
	/// </summary>
	public const int SOUNDTRACK_NUMBER = 3;
	
	/// <summary>
	/// Resources prefix joined with a prototype's trimmed Name to find background music clips.
	/// </summary>
	public const string AUDIO_BACKGROUND_PATH = "Audio/Background/";
	
	/// <summary>
	/// Resources prefix for environmental, UI and system clips. System clips use a built voice name
	/// here instead of the prototype Name.
	/// </summary>
	public const string AUDIO_EFFECT_PATH = "Audio/Effects/";
	
	/// <summary>
	/// When false, the background play methods return at once. SetMuteBackgroundAudio writes it.
	/// </summary>
	private bool isOpenBackgroundAudio = true;
	/// <summary>
	/// When false, the environmental, system and UI play methods return at once. SetMuteEffectAudio
	/// writes it.
	/// </summary>
	private bool isOpenEffectAudio = true;

	/// <summary>
	/// Set lazily by Instance and cleared by Release. After Release, the next Instance is a new
	/// manager whose sources stay null until Load runs again.
	/// </summary>
	private static AudioManager instance = null;
	
	/** 背景audiosource */
	private AudioSource audioSourceBackground;
	
	/** 环境音效 */
	private List<AudioSource> audioSourceEnvironmentalList;
	
	/** 其他 */
	private AudioSource audioSourceSystem;

	/// <summary>
	/// PauseAll, StopAll and PlayAll leave this source alone. Only the UI-specific methods and Mute
	/// reach it.
	/// </summary>
	private AudioSource audioSourceUI;

	/// <summary>
	/// Indexed by the SystemAudioType setting (default 0) to build voice clip names. A setting
	/// outside 0..1 throws IndexOutOfRangeException.
	/// </summary>
	private static string[] systemAudioTypeNames = new string[] {"male", "women"};

	/// <summary>
	/// Slot used by the last ordinary environmental sound. It is incremented before use, so it
	/// starts at 0 and successive sounds go to slots 1, 0, 1, 0.
	/// </summary>
	private int currentEffectIndex;

	private bool mute;

	/// <summary>
	/// Prototype ID last set on the background source, or -1. A repeat request for the same music
	/// is skipped. StopBackGroundAudio resets it to -1.
	/// </summary>
	private int backgroundAudioID = -1;
	/// <summary>
	/// Prototype ID of the last important environmental sound, or -1. A repeat is skipped unless
	/// isBreak is true. StopEnvironmentalAudio resets it.
	/// </summary>
	private int importantEnvironmentalAudioID = -1;
	
	/// <summary>
	/// 声音循环播放控制器.
	/// </summary>
	public GameObject sequencePlayObj;

	/// <summary>
	/// Private, so managers are obtained only through Instance.
	/// </summary>
	private AudioManager ()
	{

	}

	public static AudioManager Instance {
		get {
			if (instance == null) {
				instance = new AudioManager ();
			}
			return instance;
		}
	}

	public static void Release ()
	{
		instance = null;	
	}

	public bool Mute {
		get {
			return this.mute;
		}
		// Only sources playing at the moment of the set have their mute flag changed. Stopped or
		// paused sources keep their previous flag, and the stored value is not reapplied later.
		set {
			if (this.audioSourceBackground.isPlaying) {
				this.audioSourceBackground.mute = value;
			}
			if (this.audioSourceSystem.isPlaying) {
				this.audioSourceSystem.mute = value;
			}
			if (this.audioSourceUI.isPlaying) {
				this.audioSourceUI.mute = value;
			}
			foreach (AudioSource item in this.audioSourceEnvironmentalList) {
				if (item.isPlaying) {
					item.mute = value;
				}
			}
			this.mute = value;
		}
	}

	/// <summary>
	/// Fades the background volume to the target over time seconds, with pitch held at 1. The tween
	/// is attached to the Game object that hosts every source. iTween.Stop first ends any tween
	/// already running on that object, so a new fade replaces an earlier one.
	/// </summary>
	public void SetBackgroundAudioVolume (float volume, float time)
	{
		iTween.Stop (this.audioSourceBackground.gameObject);
		
		iTween.AudioTo (this.audioSourceBackground.gameObject, volume, 1, time);
	}
	#region 加载和初始化
	/// <summary>
	/// Call once. A second call adds another set of sources to the Game object and repoints the
	/// fields to the new ones.
	/// </summary>
	public void Load ()
	{
		this.Init ();
	}

	/// <summary>
	/// 初始化Audio.
	/// </summary>
	private void Init ()
	{
		// Every source sits on the one Game object, so all of them share its lifetime.
		audioSourceBackground = Game.Instance.gameObject.AddComponent<AudioSource> ();
		SetAudioSourceProperty (audioSourceBackground, true);

		audioSourceSystem = Game.Instance.gameObject.AddComponent<AudioSource> ();
		SetAudioSourceProperty (audioSourceSystem, false);

		audioSourceEnvironmentalList = new List<AudioSource> (SOUNDTRACK_NUMBER);
		for (int i = 0; i < SOUNDTRACK_NUMBER; i++) {
			AudioSource audioSource = Game.Instance.gameObject.AddComponent<AudioSource> ();
			SetAudioSourceProperty (audioSource, false);

			audioSourceEnvironmentalList.Add (audioSource);
		}

		audioSourceUI = Game.Instance.gameObject.AddComponent<AudioSource> ();
		SetAudioSourceProperty (audioSourceUI, false);
	}
	
	/// <summary>
	/// 设置AudioSource的属性.
	/// </summary>
	/// <param name="audio">Audio.</param>
	/// <param name="isBackground">是否是背景音乐.</param>
	private void SetAudioSourceProperty (AudioSource audio, bool isBackground)
	{
		// Only the background source loops by default. Environmental sources have their loop flag
		// rewritten on each play.
		if (isBackground) {
			audio.loop = true;
		} else {
			audio.loop = false;
		}

		audio.playOnAwake = false;
		audio.volume = 1.0f;
	}
	#endregion


	#region 播放声音
	/// <summary>
	/// isBreak matters only for important environmental sounds: it lets the same ID restart. When
	/// the lookup yields null, the overload below returns without playing.
	/// </summary>
	public void PlayGameAudio (int audioId, bool isBreak = false)
	{
		PlayGameAudio (PrototypeManager.Instance.GetPrototype<AudioPrototype> (audioId), isBreak);
	}
	
	public void PlayGameAudio (AudioPrototype audioPrototype, bool isBreak)
	{
		if (audioPrototype == null) {
			return;
		}
		if (audioPrototype.Type == (int)EnumAudioType.Background) {
			// A repeat of the music already set returns early and does not restart it. The ID is
			// recorded before the on/off flag is checked, so a request made while music is
			// switched off still counts as set.
			if (this.backgroundAudioID == audioPrototype.PrototypeId) {
				return;
			}
			this.backgroundAudioID = audioPrototype.PrototypeId;
			this.PlayBackgroundAudio (audioPrototype.Name.Trim (), (ulong)audioPrototype.DelayTime);
		} else if (audioPrototype.Type == (int)EnumAudioType.Environmental) {
			if (audioPrototype.IsImportant) {
				// An important sound whose ID is still recorded is skipped, unless isBreak forces
				// a restart.
				if (isBreak == false && this.importantEnvironmentalAudioID == audioPrototype.PrototypeId) {
					return;
				}
				this.importantEnvironmentalAudioID = audioPrototype.PrototypeId;
			}
			this.PlayEnvironmentalAudio (audioPrototype.Name.Trim (), (ulong)audioPrototype.DelayTime, audioPrototype.IsImportant, (audioPrototype.Loop == 1));
		} else if (audioPrototype.Type == (int)EnumAudioType.System) {
			// The voice name comes from the voice setting and the prototype ID, not from Name. For
			// example, setting 1 with ID 25 loads Audio/Effects/Dubbed_women_25.
			string name = "Dubbed_" + systemAudioTypeNames [Singleton<SettingManager>.Instance.GetIntValue (EnumSettingType.SystemAudioType, 0)] + "_" + audioPrototype.PrototypeId.ToString ();
			this.PlaySystemAudio (name.Trim (), (ulong)audioPrototype.DelayTime);
		} else if (audioPrototype.Type == (int)EnumAudioType.UI) {
			this.PlayUIAudio (audioPrototype.Name.Trim (), (ulong)audioPrototype.DelayTime);
		}
	}
	#endregion


	#region 停止声音
	/// <summary>
	/// Stops the whole group the ID belongs to, not just that sound. Any environmental ID stops all
	/// three environmental sources and clears the important ID.
	/// </summary>
	public void StopGameAudio (int audioId)
	{
		AudioPrototype audioPrototype = PrototypeManager.Instance.GetPrototype<AudioPrototype> (audioId);
		if (audioPrototype != null) {
			if (audioPrototype.Type == (int)EnumAudioType.Background) {
				this.StopBackGroundAudio ();
			} else if (audioPrototype.Type == (int)EnumAudioType.Environmental) {
				this.StopEnvironmentalAudio ();
			} else if (audioPrototype.Type == (int)EnumAudioType.System) {
				this.StopSystemAudio ();
			} else if (audioPrototype.Type == (int)EnumAudioType.UI) {
				this.StopUIAudio ();
			}
		}
	}
	#endregion


	#region 暂停声音
	/// <summary>
	/// Like StopGameAudio, this pauses the whole group the ID belongs to, but it keeps the
	/// remembered IDs.
	/// </summary>
	public void PauseGameAudio (int audioId)
	{
		AudioPrototype audioPrototype = PrototypeManager.Instance.GetPrototype<AudioPrototype> (audioId);
		if (audioPrototype != null) {
			if (audioPrototype.Type == (int)EnumAudioType.Background) {
				this.PauseBackgroundAudio ();
			} else if (audioPrototype.Type == (int)EnumAudioType.Environmental) {
				this.PauseEnvironmentalAudio ();
			} else if (audioPrototype.Type == (int)EnumAudioType.System) {
				this.PauseSystemAudio ();
			} else if (audioPrototype.Type == (int)EnumAudioType.UI) {
				this.PauseUIAudio ();
			}
		}
	}
	#endregion
	
	#region 背景音乐
	private void PlayBackgroundAudio (string fileName, ulong delay)
	{
		if (this.isOpenBackgroundAudio == false) {
			return;
		}

		// When no clip exists at the path, the cast yields null. The null is still assigned, so
		// the source is left with no clip.
		AudioClip audioClip = Resources.Load (AUDIO_BACKGROUND_PATH + fileName) as AudioClip;
		if (audioSourceBackground.isPlaying) {
			audioSourceBackground.Stop ();
		}
		audioSourceBackground.clip = audioClip;
		audioSourceBackground.Play (delay);
	}
	
	/// <summary>
	/// Plays the clip already assigned without reloading it. It does nothing when the source is
	/// playing or background music is switched off.
	/// </summary>
	public void PlayBackgroundAudio ()
	{
		if (this.isOpenBackgroundAudio == false) {
			return;
		}
		if (audioSourceBackground.isPlaying == false) {
			audioSourceBackground.Play ();
		}
	}

	/// <summary>
	/// The background ID is kept, so requesting the same music while paused returns early and does
	/// not resume it.
	/// </summary>
	public void PauseBackgroundAudio ()
	{
		if (this.audioSourceBackground != null && audioSourceBackground.isPlaying) {
			audioSourceBackground.Pause ();
		}
	}
	
	public void StopBackGroundAudio ()
	{
		if (this.audioSourceBackground != null && audioSourceBackground.isPlaying) {
			audioSourceBackground.Stop ();
		}
		// Clearing the ID lets the same music be requested again.
		this.backgroundAudioID = -1;
	}
	#endregion


	#region 系统音效
	private void PlaySystemAudio (string fileName, ulong delay)
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		AudioClip audioClip = Resources.Load (AUDIO_EFFECT_PATH + fileName) as AudioClip;
		if (audioSourceSystem.isPlaying) {
			audioSourceSystem.Stop ();
		}
		audioSourceSystem.clip = audioClip;
		audioSourceSystem.Play (delay);
	}
	
	/// <summary>
	/// Plays a clip the caller has already loaded, as SequencePlayAudio does with LoadAudio. It
	/// cuts off whatever the system source was playing.
	/// </summary>
	public void PlaySystemAudio (AudioClip clip, ulong delay)
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		
		if (audioSourceSystem.isPlaying) {
			audioSourceSystem.Stop ();
		}
		audioSourceSystem.clip = clip;
		audioSourceSystem.Play (delay);
	}
	
	/// <summary>
	/// Plays the system source's current clip when it is idle. This also replays a voice line that
	/// already finished.
	/// </summary>
	public void PlaySystemAudio ()
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		if (audioSourceSystem.isPlaying == false) {
			audioSourceSystem.Play ();
		}
	}
	
	public void PauseSystemAudio ()
	{
		if (this.audioSourceSystem != null && audioSourceSystem.isPlaying) {
			audioSourceSystem.Pause ();
		}
	}
	
	public void StopSystemAudio ()
	{
		if (this.audioSourceSystem != null && audioSourceSystem.isPlaying) {
			audioSourceSystem.Stop ();
		}
	}
	#endregion


	#region 环境音效
	private void PlayEnvironmentalAudio (string fileName, ulong delay, bool isImportant, bool isLoop)
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		// Important sounds get slot 2 and the prototype's loop flag. Ordinary sounds alternate
		// between slots 0 and 1 and never loop, so each new ordinary sound cuts off the older of
		// the two before it.
		if (isImportant) {
			PlayEnvironmentalAudio (2, fileName, delay, isImportant, isLoop);
		} else {
			// The slot is advanced before use: from 0 it goes to 1; from 1 it reaches 2 and wraps
			// to 0.
			if (++currentEffectIndex >= 2) {
				currentEffectIndex = 0;
			}
			
			PlayEnvironmentalAudio (currentEffectIndex, fileName, delay, isImportant);
			// Pan is set after Play starts, to a random value from centre (0) to fully right (1).
			this.audioSourceEnvironmentalList [currentEffectIndex].panStereo = UnityEngine.Random.Range (0f, 1f);
		}
	}
	
	/// <summary>
	/// This overload does not check the effect flag; its caller does.
	/// </summary>
	private void PlayEnvironmentalAudio (int index, string fileName, ulong delay, bool isImportant, bool isLoop = false)
	{
		AudioClip audioClip = Resources.Load (AUDIO_EFFECT_PATH + fileName) as AudioClip;
		AudioSource newAudio = audioSourceEnvironmentalList [index];
		if (newAudio.isPlaying) {
			newAudio.Stop ();
		}

		newAudio.clip = audioClip;
		newAudio.Play (delay);
		// The loop flag is written on every play, so a slot that held a looping sound stops
		// looping when reused.
		newAudio.loop = isLoop;
	}
	
	/// <summary>
	/// Calls Play on every environmental source that is not playing. Sources that were stopped or
	/// have finished restart their last assigned clip.
	/// </summary>
	public void PlayEnvironmentalAudio ()
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		foreach (AudioSource item in audioSourceEnvironmentalList) {
			if (item.isPlaying == false) {
				item.Play ();
			}
		}
	}

	public void PauseEnvironmentalAudio ()
	{
		foreach (AudioSource item in audioSourceEnvironmentalList) {
			if (item.isPlaying) {
				item.Pause ();
			}
		}
	}
	
	public void StopEnvironmentalAudio ()
	{
		foreach (AudioSource item in audioSourceEnvironmentalList) {
			if (item != null && item.isPlaying) {
				item.Stop ();
			}
		}
		// Clearing the important ID lets the same important sound be requested again.
		this.importantEnvironmentalAudioID = -1;
	}
	#endregion


	#region UI音效
	private void PlayUIAudio (string fileName, ulong delay)
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		AudioClip audioClip = Resources.Load (AUDIO_EFFECT_PATH + fileName) as AudioClip;
		if (audioSourceUI.isPlaying) {
			audioSourceUI.Stop ();
		}
		audioSourceUI.clip = audioClip;
		audioSourceUI.Play (delay);
	}
	
	/// <summary>
	/// Plays the UI source's current clip when it is idle.
	/// </summary>
	public void PlayUIAudio ()
	{
		if (this.isOpenEffectAudio == false) {
			return;
		}
		if (audioSourceUI.isPlaying == false) {
			audioSourceUI.Play ();
		}
	}
	
	public void PauseUIAudio ()
	{
		if (this.audioSourceUI != null && audioSourceUI.isPlaying) {
			audioSourceUI.Pause ();
		}
	}
	
	public void StopUIAudio ()
	{
		if (this.audioSourceUI != null && audioSourceUI.isPlaying) {
			audioSourceUI.Stop ();
		}
	}
	#endregion


	#region 公开接口
	/// <summary>
	/// UI sound is not paused here.
	/// </summary>
	public void PauseAll ()
	{
		this.PauseBackgroundAudio ();
		this.PauseEnvironmentalAudio ();
		this.PauseSystemAudio ();
	}
	
	/// <summary>
	/// Also clears the remembered background and important IDs through the stop methods. UI sound
	/// is left running.
	/// </summary>
	public void StopAll ()
	{
		this.StopBackGroundAudio ();
		this.StopEnvironmentalAudio ();
		this.StopSystemAudio ();
	}

	/// <summary>
	/// Each call honours its group's on/off flag. Environmental and system sources that had already
	/// finished replay their last clip.
	/// </summary>
	public void PlayAll ()
	{
		this.PlayEnvironmentalAudio ();
		this.PlaySystemAudio ();
		this.PlayBackgroundAudio ();
	}

	/// <summary>
	/// 设置背景音乐开关.
	/// </summary>
	/// <param name="isOpen">If set to <c>true</c> is open.</param>
	public void SetMuteBackgroundAudio (bool isOpen)
	{
		this.isOpenBackgroundAudio = isOpen;
		// Switching on does not resume anything. A later PlayBackgroundAudio, PlayAll or new
		// request is needed.
		if (isOpen) {

		} else {
			this.PauseBackgroundAudio ();
		}
	}

	/// <summary>
	/// 设置音效的开关.
	/// </summary>
	/// <param name="isOpen">If set to <c>true</c> is open.</param>
	public void SetMuteEffectAudio (bool isOpen)
	{
		this.isOpenEffectAudio = isOpen;
		// Switching on resumes nothing. Paused effects wait for PlayAll or the group's play
		// method.
		if (isOpen) {

		} else {
			this.PauseEnvironmentalAudio ();
			this.PauseSystemAudio ();
			this.PauseUIAudio ();
		}
	}

	/// <summary>
	/// 播放剧情对白多声道模式.
	/// </summary>
	/// <param name="ids">播放的声音数组.</param>
	public void PlaySystemAudios (params int[] ids)
	{
		// The sequencer object is created on first use and then reused. Each call replaces any
		// sequence still in progress.
		if (this.sequencePlayObj == null) {
			this.sequencePlayObj = new GameObject ();
			this.sequencePlayObj.AddComponent<SequencePlayAudio> ();
		}

		SequencePlayAudio sequenceAudio = this.sequencePlayObj.GetComponent<SequencePlayAudio> ();
		sequenceAudio.Play (ids);
	}

	/// <summary>
	/// 加载声音资源.声音只加载一次提供给播放使用，外部不需要进行释放，声音管理器接管资源释放.
	/// </summary>
	/// <returns>The audio.</returns>
	/// <param name="id">声音数据表ID.</param>
	public AudioClip LoadAudio (int id)
	{
		// Builds the same paths as the play methods, including the voice name for system clips,
		// but without trimming Name. A Type outside the four handled ones returns null.
		AudioPrototype audioPrototype = PrototypeManager.Instance.GetPrototype<AudioPrototype> (id);
		AudioClip audioClip = null;
		if (audioPrototype.Type == (int)EnumAudioType.System) {
			string name = "Dubbed_" + systemAudioTypeNames [Singleton<SettingManager>.Instance.GetIntValue (EnumSettingType.SystemAudioType, 0)] + "_" + audioPrototype.PrototypeId.ToString ();
			audioClip = Resources.Load (AUDIO_EFFECT_PATH + name) as AudioClip;
		} else if (audioPrototype.Type == (int)EnumAudioType.Environmental) {
			audioClip = Resources.Load (AUDIO_EFFECT_PATH + audioPrototype.Name) as AudioClip;
		} else if (audioPrototype.Type == (int)EnumAudioType.UI) {
			audioClip = Resources.Load (AUDIO_EFFECT_PATH + audioPrototype.Name) as AudioClip;
		} else if (audioPrototype.Type == (int)EnumAudioType.Background) {
			audioClip = Resources.Load (AUDIO_BACKGROUND_PATH + audioPrototype.Name) as AudioClip;	
		}
		return audioClip;
	}

	/// <summary>
	/// Overwrites the 1.0 set by Init with base levels: background 0.3, ordinary environmental 0.1,
	/// important environmental 0.3, system 1.0, UI 0.5.
	/// </summary>
	public void SetAllAudioSourceVolume ()
	{
		this.audioSourceBackground.volume = 0.3f;
		for (int i = 0; i < 2; ++i) {
			this.audioSourceEnvironmentalList [i].volume = 0.1f;
		}
		this.audioSourceEnvironmentalList [2].volume = 0.3f;
		this.audioSourceSystem.volume = 1.0f;
		this.audioSourceUI.volume = 0.5f;
	}

	/// <summary>
	/// Scales the same base levels, with percent acting as a fraction. For example, 0.5 gives
	/// ordinary environmental 0.05, important 0.15, system 0.5 and UI 0.25.
	/// </summary>
	public void SetEffectAudioSourceVolume (float percent)
	{
		for (int i = 0; i < 2; ++i) {
			this.audioSourceEnvironmentalList [i].volume = 0.1f * percent;
		}
		this.audioSourceEnvironmentalList [2].volume = 0.3f * percent;
		this.audioSourceSystem.volume = 1.0f * percent;
		this.audioSourceUI.volume = 0.5f * percent;
	}

	/// <summary>
	/// Base background level 0.3 times percent. For example, percent 1 gives 0.3.
	/// </summary>
	public void SetBackgroundAudioSourceVolume (float percent)
	{
		this.audioSourceBackground.volume = 0.3f * percent;
	}
	#endregion

}
