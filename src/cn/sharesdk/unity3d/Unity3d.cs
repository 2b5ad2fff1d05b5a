/*
 * Declares serializable settings classes, one per sharing platform, and each derives from DevInfo.
 * Most carry a const type id and a SortId string, and some add keys, secrets or flags as public
 * string or Boolean fields. Because the classes are marked Serializable and their settings are
 * public instance fields, Unity can store and edit them inside a serialized object. The const type
 * ids are static, so they are not serialized with those fields. The classes hold fields only and
 * declare no methods.
 */
using UnityEngine;
using System;

namespace cn.sharesdk.unity3d{
	#region 各个平台
	[Serializable()]
	public class WeChat : DevInfo {
		/// <summary>
		/// Type ids do not run in order across classes: WeChat is 22 and WeChatMoments 23, but
		/// WeChatFavorites jumps to 37.
		/// </summary>
		public const int type = 22;
		public String SortId = "5";
		public String AppId = "YOUR_WECHAT_APP_ID";
		public String AppSecret = "YOUR_WECHAT_APP_SECRET";
		public Boolean BypassApproval = true;
	}

	[Serializable()]
	public class WeChatMoments : DevInfo {
		public const int type = 23;
		/// <summary>
		/// Unlike the field in WeChat, this BypassApproval has no initializer, so it starts false.
		/// </summary>
		public Boolean BypassApproval;
		public String SortId = "6";
		public String AppId = "YOUR_WECHAT_APP_ID";
		public String AppSecret = "YOUR_WECHAT_APP_SECRET";
	}

	[Serializable()]
	public class WeChatFavorites : DevInfo {
		public const int type = 37;
		public String SortId = "7";
		public String AppId = "YOUR_WECHAT_APP_ID";
		public String AppSecret = "YOUR_WECHAT_APP_SECRET";
	}

	[Serializable()]
	public class Email : DevInfo {
		public const int type = 18;
		public String SortId = "12";
	}

	[Serializable()]
	public class ShortMessage : DevInfo {
		public const int type = 19;
		public String SortId = "13";
	}

	[Serializable()]
	public class Evernote : DevInfo {
		public const int type = 12;
		public String SortId = "17";
		/// <summary>
		/// HostType counts up from 1, so sandbox is 1, china 2 and product 3; no field in Evernote
		/// has this type.
		/// </summary>
		public enum HostType
		{   
			sandbox = 1,
			china,
			product,

		}
		public String ConsumerKey = "YOUR_EVERNOTE_CONSUMER_KEY";
		public String ConsumerSecret = "YOUR_EVERNOTE_CONSUMER_SECRET";
		public Boolean ShareByAppClient = false;
	}

	/// <summary>
	/// EvernoteInternational declares no members of its own, not even a type id.
	/// </summary>
	[Serializable()]
	public class EvernoteInternational : DevInfo {
	}

	[Serializable()]
	public class GooglePlus : DevInfo {
		public const int type = 14;
		public String SortId = "19";
		/// <summary>
		/// Here ShareByAppClient is a Boolean, while the Youtube and MeiPai classes declare it as a
		/// string.
		/// </summary>
		public Boolean ShareByAppClient = false; //值true或false type = "True"
		public String ClientID = "YOUR_GOOGLEPLUS_CLIENT_ID";
		public String RedirectUrl =  "http://localhost";
	}

	[Serializable()]
	public class Pinterest : DevInfo {
		public const int type = 30;
		public String SortId = "21";

		public String ClientId = "YOUR_PINTEREST_CLIENT_ID";
	}

	[Serializable()]
	public class Dropbox : DevInfo {
		public const int type = 35;
		public String  SortId= "24";
		public String AppKey = "YOUR_DROPBOX_APP_KEY";
		public String AppSecret = "YOUR_DROPBOX_APP_SECRET";
	}

	[Serializable()]
	public class VKontakte : DevInfo {
		public const int type = 36;
		public String SortId= "25";
		public String ApplicationId = "YOUR_VKONTAKTE_APPLICATION_ID";
	}

	/// <summary>
	/// Yixin and YixinMoments use consecutive ids, 38 and 39, and both set BypassApproval to true.
	/// </summary>
	[Serializable()]
	public class Yixin : DevInfo {
		public const int type = 38;
		public String  SortId= "27";

		public String AppId = "YOUR_YIXIN_APP_ID";
		public Boolean BypassApproval = true;
	}

	[Serializable()]
	public class YixinMoments : DevInfo {
		public const int type = 39;
		public String  SortId= "28";

		public String AppId = "YOUR_YIXIN_APP_ID";
		public Boolean BypassApproval = true;
	}

	[Serializable()]
	public class Line : DevInfo {
		public const int type = 42;
		public String  SortId= "30";
	}

	[Serializable()]
	public class KakaoTalk : DevInfo {
		public const int type = 44;
		public String  SortId= "31";
	}
	[Serializable()]
	public class KakaoStory : DevInfo {
		public const int type = 45;
		public String  SortId= "32";
	}

	[Serializable()]
	public class WhatsApp : DevInfo {
		public const int type = 43;
		public String  SortId= "33";
	}

	[Serializable()]
	public class Bluetooth : DevInfo {
		public const int type = 48;
		public String  SortId= "34";
	}

	[Serializable()]
	public class Pocket : DevInfo {
		public const int type = 26;
		public String SortId = "35";
		public String ConsumerKey = "YOUR_POCKET_CONSUMER_KEY";
	}


	[Serializable()]
	public class Instapaper : DevInfo {
		public const int type = 25;
		public String SortId = "36";
		public String ConsumerKey = "YOUR_INSTAPAPER_CONSUMER_KEY";
		public String ConsumerSecret = "YOUR_INSTAPAPER_CONSUMER_SECRET";
	}


	/// <summary>
	/// Copy declares a type id of 21 but no SortId.
	/// </summary>
	[Serializable()]
	public class Copy : DevInfo {
		public const int type = 21;
	}


	/// <summary>
	/// YixinSeries, YixinFavorites and the series classes further down declare no members at all.
	/// </summary>
	[Serializable()]
	public class YixinSeries : DevInfo {
	}


	[Serializable()]
	public class YixinFavorites : DevInfo {
	}


	[Serializable()]
	public class Alipay : DevInfo {
		/// <summary>
		/// From here on, each SortId, where present, matches its type id, as in 50 and 51.
		/// </summary>
		public const int type = 50;
		public String SortId = "50";
		public String AppId = "YOUR_ALIPAY_APP_ID";
	}

	[Serializable()]
	public class AlipayMoments : DevInfo {
		public const int type = 51;
		public String SortId = "51";
		public String AppId = "YOUR_ALIPAY_APP_ID";
	}
	/// <summary>
	/// Dingding, like Copy, has a type id but no SortId.
	/// </summary>
	[Serializable()]
	public class Dingding : DevInfo {
		public const int type = 52;
	}
	[Serializable()]
	public class WechatSeries : DevInfo {
	}
	[Serializable()]
	public class QQSeries : DevInfo {
	}
	[Serializable()]
	public class KakaoSeries : DevInfo {
	}




	[Serializable()]
	public class Youtube : DevInfo {
		public const int type = 53;
		public String SortId = "53";
		public String ClientID = "YOUR_YOUTUBE_CLIENT_ID";
		public String RedirectUrl =  "http://localhost";
		/// <summary>
		/// This holds the string true rather than a Boolean, so turning it into a flag is left to
		/// whatever reads it.
		/// </summary>
		public String ShareByAppClient = "true"; //值true或false type = "True"
	}

	/// <summary>
	/// MeiPai declares the same fields as Youtube, with 54 as both its type id and its SortId.
	/// </summary>
	[Serializable()]
	public class MeiPai : DevInfo {
		public const int type = 54;
		public String SortId = "54";
		public String ClientID = "YOUR_MEIPAI_CLIENT_ID";
		public String RedirectUrl =  "http://localhost";
		public String ShareByAppClient = "true"; //值true或false type = "True"
	}
	#endregion
}
