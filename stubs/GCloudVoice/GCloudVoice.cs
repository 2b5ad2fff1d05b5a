// Stands in for the GCloudVoice SDK (voice service): GetEngine hands out a plain engine that answers GCLOUD_VOICE_SUCC and raises the join/quit completions on a later Poll. No audio is sent or received.
using System.Collections.Generic;

namespace gcloud_voice
{
	public abstract class IGCloudVoice
	{
		public enum GCloudVoiceCompleteCode
		{
			GV_ON_JOINROOM_SUCC,
			GV_ON_QUITROOM_SUCC,
		}

		public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
		public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
		public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
		public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
		public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
		public delegate void SpeechToTextHandler(GCloudVoiceCompleteCode code, string fileID, string result);

		public abstract event JoinRoomCompleteHandler OnJoinRoomComplete;
		public abstract event QuitRoomCompleteHandler OnQuitRoomComplete;
		public abstract event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
		public abstract event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
		public abstract event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
		public abstract event SpeechToTextHandler OnSpeechToText;

		public abstract int SetAppInfo(string appID, string appKey, string openID);
		public abstract int Init();
		public abstract int SetMode(GCloudVoiceMode mode);
		public abstract int JoinTeamRoom(string roomName, int msTimeout);
		public abstract int QuitRoom(string roomName, int msTimeout);
		public abstract int OpenMic();
		public abstract int CloseMic();
		public abstract int OpenSpeaker();
		public abstract int CloseSpeaker();
		public abstract int Poll();
		public abstract int Pause();
		public abstract int Resume();
	}

	public class GCloudVoice
	{
		private static IGCloudVoice engine;

		public static IGCloudVoice GetEngine()
		{
			if (engine == null)
			{
				engine = new StandInVoiceEngine();
			}
			return engine;
		}
	}

	/// <summary>Answers success; a join or quit completes on the next Poll. Nothing is recorded, so the file and speech events never fire.</summary>
	internal class StandInVoiceEngine : IGCloudVoice
	{
		private const int SUCC = (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;

		private Queue<System.Action> pending = new Queue<System.Action>();

		public override event JoinRoomCompleteHandler OnJoinRoomComplete;
		public override event QuitRoomCompleteHandler OnQuitRoomComplete;
		public override event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete { add { } remove { } }
		public override event UploadReccordFileCompleteHandler OnUploadReccordFileComplete { add { } remove { } }
		public override event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete { add { } remove { } }
		public override event SpeechToTextHandler OnSpeechToText { add { } remove { } }

		public override int SetAppInfo(string appID, string appKey, string openID) { return SUCC; }
		public override int Init() { return SUCC; }
		public override int SetMode(GCloudVoiceMode mode) { return SUCC; }

		/// <summary>
		/// In this stub msTimeout is ignored, and the queued completion always reports
		/// GV_ON_JOINROOM_SUCC with member ID 0; QuitRoom below does the same with its own success
		/// code. The GCloudVoice SDK reports the outcome of an actual join through Poll, so there a
		/// failed or timed-out join gives other completion codes, which this enum does not declare.
		/// </summary>
		public override int JoinTeamRoom(string roomName, int msTimeout)
		{
			pending.Enqueue(() =>
			{
				if (OnJoinRoomComplete != null)
					OnJoinRoomComplete(GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, 0);
			});
			return SUCC;
		}

		public override int QuitRoom(string roomName, int msTimeout)
		{
			pending.Enqueue(() =>
			{
				if (OnQuitRoomComplete != null)
					OnQuitRoomComplete(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, 0);
			});
			return SUCC;
		}

		public override int OpenMic() { return SUCC; }
		public override int CloseMic() { return SUCC; }
		public override int OpenSpeaker() { return SUCC; }
		public override int CloseSpeaker() { return SUCC; }

		/// <summary>Raises the completions queued before this call.</summary>
		public override int Poll()
		{
			int count = pending.Count;
			for (int k = 0; k < count; k++)
			{
				pending.Dequeue()();
			}
			return SUCC;
		}

		public override int Pause() { return SUCC; }
		public override int Resume() { return SUCC; }
	}
}
