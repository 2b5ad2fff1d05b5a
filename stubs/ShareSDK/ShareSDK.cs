// Stands in for the ShareSDK component (sign-in and sharing service): a plain sign-in that answers Success with a stand-in user id (no real account) and a share that answers Success, each through the handler the code set, in the same call.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

	public class ShareSDK : MonoBehaviour
	{
		public EventHandler authHandler;
		public EventHandler shareHandler;
		public EventHandler showUserHandler;
		public EventHandler getFriendsHandler;
		public EventHandler followFriendHandler;

		private int reqID;
		private Hashtable authInfos = new Hashtable();

		/// <summary>Signs in on platform with a stand-in user id and answers through authHandler.</summary>
		public int Authorize(PlatformType platform)
		{
			reqID++;
			Hashtable info = new Hashtable();
			info["userID"] = "standin_" + platform.ToString().ToLower();
			authInfos[platform] = info;
			if (authHandler != null)
				authHandler(reqID, ResponseState.Success, platform, info);
			return reqID;
		}

		/// <summary>The sign-in info of platform ("userID"); empty before Authorize.</summary>
		public Hashtable GetAuthInfo(PlatformType platform)
		{
			Hashtable info = authInfos[platform] as Hashtable;
			return info != null ? info : new Hashtable();
		}

		/// <summary>Shares content as if the first listed platform (QQ when none is listed) was picked, and answers through shareHandler.</summary>
		public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
		{
			reqID++;
			PlatformType platform = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.QQ;
			if (shareHandler != null)
				shareHandler(reqID, ResponseState.Success, platform, new Hashtable());
			return reqID;
		}
	}

	public enum PlatformType
	{
		QZone = 6,
		WeChat = 22,
		WeChatMoments = 23,
		QQ = 24,
	}

	public class ContentType
	{
		public const int Image = 2;
	}

	/// <summary>What is shared; the setters keep their values.</summary>
	public class ShareContent
	{
		private Hashtable content = new Hashtable();
		private Hashtable customizeShareParams = new Hashtable();

		public void SetText(string text) { content["text"] = text; }
		public void SetImageUrl(string imageUrl) { content["imageUrl"] = imageUrl; }
		public void SetTitle(string title) { content["title"] = title; }
		public void SetTitleUrl(string titleUrl) { content["titleUrl"] = titleUrl; }
		public void SetSite(string site) { content["site"] = site; }
		public void SetSiteUrl(string siteUrl) { content["siteUrl"] = siteUrl; }
		public void SetUrl(string url) { content["url"] = url; }
		public void SetComment(string comment) { content["comment"] = comment; }
		public void SetShareType(int shareType) { content["shareType"] = shareType; }
		public void SetObjectID(string objectId) { content["objectID"] = objectId; }

		public void SetShareContentCustomize(PlatformType platform, ShareContent content)
		{
			customizeShareParams[platform] = content;
		}
	}

	/// <summary>ShareSDK's JSON text helper.</summary>
	public class MiniJSON
	{
		public static string jsonEncode(object json)
		{
			return MiniJson.Json.Serialize(json);
		}
	}

	/// <summary>Base of the platform configuration classes in Unity3d.cs.</summary>
	[System.Serializable]
	public class DevInfo
	{
	}
}
