/*
 * Turns outgoing notifications into JSON POST bodies for HttpClientThread and brings the replies
 * back to the main loop. SendMessage serialises the notification and queues it. Dispatcher, called
 * on whichever thread made the request, parses the reply into a new Notification and enqueues it
 * under a lock. OnUpdate takes one reply per call, and DisposeResultData hands it to
 * MessageController or reports it as http_msg_error. OnInit creates the thread and the reply queue
 * that the other methods use.
 */
using System.Net;
using UnityEngine;
using System.Threading;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System;

/// <summary>
/// http协议体转换管理器
/// </summary>
public class HttpTranslateManager : Singleton<HttpTranslateManager>
{
    /// <summary>
    /// 5s超时
    /// </summary>
    private const int TIME_OUT = 5000;
    private HttpClientThread httpClientThread;
    /// <summary>
    /// 发送http的协议队列
    /// </summary>
    private Queue<Notification> qData;

    public void OnInit()
    {
        httpClientThread = new HttpClientThread(TIME_OUT);
        qData = new Queue<Notification>();
    }

    /// <summary>
    /// 使http可访问https
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="cert"></param>
    /// <param name="chain"></param>
    /// <param name="sslPolicyErrors"></param>
    /// <returns></returns>
    public bool CheckValidationResult(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        // Accepts a certificate only when the TLS check reported no policy errors.
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    public void OnDestroy()
    {
        // The thread is stopped before the queue goes, so a reply it still dispatches finds the
        // queue.
        if (httpClientThread != null)
        {
            httpClientThread.CancelAsync();
            httpClientThread.StopClientThread();
            httpClientThread = null;
        }
        if (qData != null)
        {
            qData.Clear();
            qData = null;
        }
    }

    /// <summary>
    /// UI发送消息
    /// </summary>
    /// <param name="notify">通知消息</param>
    public void SendMessage(Notification notify, string url, bool isZip = false)
    {
        Dictionary<string, object> jsonDict = new Dictionary<string, object>();
        //判断是否有协议内容
        if (notify.Content != null)
        {
            // The notification's own dictionary is used and extended in place, not a copy.
            jsonDict = notify.Content as Dictionary<string, object>;
        }

        foreach (KeyValuePair<string, object> kPair in notify)
        {
            // The notification's entries are merged into the body; Dictionary.Add throws if a key
            // already exists in the content.
            jsonDict.Add(kPair.Key, kPair.Value);
        }

        byte[] postData = null;

        string json = MiniJson.Json.Serialize(jsonDict);
        postData = System.Text.Encoding.UTF8.GetBytes(json);
        // These entries are set after serialising, so they reach HttpClientThread but not the JSON
        // body; Content is then replaced by the UTF-8 bytes.
        notify["http_url"] = url;
        notify["http_zip"] = isZip;
        notify.Content = postData;
        httpClientThread.SendAsync(notify);
    }
    /// <summary>
    /// 接收http消息
    /// </summary>
    /// <param name="data">消息体</param>
    /// <param name="isZip">消息类型</param>
    /// <param name="webException">异常消息</param>
    public void Dispatcher(string msgName, byte[] data, bool isZip, WebException webException)
    {
        //创建一个消息，以免返回的消息没有注册到
        Notification addData = new Notification(msgName, this, null);
        // The reply is built under msgName so it is routed to the request's own handlers; the
        // exception, null on success, travels with it.
        addData["http_exception"] = webException;

        // An empty or missing body, as after a WebException, leaves Content null; otherwise the
        // UTF-8 text is parsed by MiniJson.
        if (data == null || data.Length <= 0)
        {
            addData.Content = null;

            GameLog.LogCtrl.Debug("HttpClientThread response: null");            
        }
        else
        {
            string result = string.Empty;

            result = System.Text.Encoding.UTF8.GetString(data);

            GameLog.LogCtrl.Debug("HttpClientThread response: " + result);

            addData.Content = MiniJson.Json.Deserialize(result);            
        }
        lock (qData)
        {
            qData.Enqueue(addData);
        }
    }
		
		public void OnUpdate( float ElapsedSeconds )
		{
			if(qData == null)
			{
				return;
			}
			Notification notification = null;
			lock (qData)
			{
				// Only one reply is taken per call, so replies that arrive together are spread
				// over successive updates.
				if(qData.Count > 0)
				{
					notification = qData.Dequeue();
				}
			}
			if(notification != null)
			{
				// Runs outside the lock, so handlers do not hold up Dispatcher on the request
				// thread.
				DisposeResultData(notification);
			}
		}
		
    private void DisposeResultData(Notification notify)
    {
        WebException webException = notify["http_exception"] as WebException;
        if (webException == null)
        {
            switch (notify.Name)
            {
                // Replies named StatisticsMsg are dropped; other names are delivered only when a
                // handler is registered for them.
                case "StatisticsMsg"://统计不处理返回,不需要推送
                    break;
                default:
                    if (Singleton<MessageController>.Instance.HasNotificationHandler(notify.Name))
                    {
                        Singleton<MessageController>.Instance.SendNotification(notify);
                    }
                    break;
            }            
        }
        else
        {
            // The failed reply, with its http_exception entry, becomes the content of an
            // http_msg_error notification.
            Singleton<MessageController>.Instance.SendNotification("http_msg_error", this, notify);
        }
    }

    private void CheckMessage(WebException webException)
    {
        if (webException.Status == WebExceptionStatus.Timeout)
        {
        }
    }

    /// <summary>
    /// 改变Http协议
    /// </summary>
    /// <param name="srcUrl">原始URL</param>
    /// <returns></returns>
    public string ChangeHttpHeadURL(string srcUrl)
    {
        // Both branches return the URL unchanged.
        if (Game.Instance.isTest)
        {
            return srcUrl;
        }
        else
        {
            return srcUrl;
        }
    }
    /// <summary>
    /// http转换为https
    /// </summary>
    /// <param name="srcUrl">源URL</param>
    /// <returns></returns>
    private string ReplaceHttpHeadURL(string srcUrl)
    {
        string resultUrl = srcUrl;
        if (resultUrl.StartsWith("http://"))
        {
            resultUrl = resultUrl.Replace("http", "https");
        }
        GameLog.LogCtrl.Info(string.Format("http转换为 https  url = {0}", resultUrl));
        return resultUrl;
    }
}
