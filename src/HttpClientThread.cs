/*
 * Sends POST requests either through a queue or as blocking calls, and hands each response or
 * WebException to HttpTranslateManager.Dispatcher. SendAsync puts a Notification on a
 * BlockingQueue, which a dedicated foreground thread drains in a loop. SendSync posts on the
 * caller's thread under a lock. Both paths share SendSyncNotification, which expects the
 * notification to carry an http_url string, an http_zip value and a byte array body, as
 * HttpTranslateManager.SendMessage prepares them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using UnityEngine;

/// <summary>
/// Thread-safe queue whose consumer blocks on a manual-reset event until an item has been
/// submitted.
/// </summary>
public class BlockingQueue<ITEM>
{
    private Queue<ITEM> q = new Queue<ITEM>();
    private EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
    private object lockObject = new object();
    public void Submit(ITEM item)
    {
        lock (lockObject)
        {
            q.Enqueue(item);
        }
        waitHandle.Set();
    }

    public ITEM GetItem()
    {
        // The manual-reset event stays signalled while items remain, so several Submits are all
        // taken; it is only cleared once the queue is empty, and GetItem can return default when
        // it wakes to an empty queue.
        waitHandle.WaitOne();
        ITEM result = default(ITEM);
        lock (lockObject)
        {
            if (q.Count > 0)
            {
                result = q.Dequeue();
            }
            if (q.Count < 1)
            {
                waitHandle.Reset();
            }
            return result;
        }
    }
}

/// <summary>
/// HTTP客户端线程
/// </summary>
public class HttpClientThread
{
    /// <summary>
    /// Separate clients keep blocking calls and the queue thread from running two operations on one
    /// WebClient at the same time.
    /// </summary>
    private HttpRealizeWebClient syncWebClient;
    private HttpRealizeWebClient asyncWebClient;
    private BlockingQueue<Notification> queue;

    private Thread clientThread;
    private readonly string HTTP_THREAD_NAME = "http_client_thread";

    public HttpClientThread(int timeoutMS)
    {
        syncWebClient = new HttpRealizeWebClient(timeoutMS);
        syncWebClient.Encoding = System.Text.Encoding.UTF8;
        syncWebClient.Headers.Add("Content-Type", "multipart/form-data");

        asyncWebClient = new HttpRealizeWebClient(timeoutMS);
        asyncWebClient.Encoding = System.Text.Encoding.UTF8;
        asyncWebClient.Headers.Add("Content-Type", "multipart/form-data");

        queue = new BlockingQueue<Notification>();
        clientThread = new Thread(SendQueueMessage);
        // As a foreground thread, it keeps the process alive until StopClientThread aborts it.
        clientThread.IsBackground = false;
        clientThread.Name = HTTP_THREAD_NAME;
        clientThread.Start();
    }

    /// <summary>
    /// 发送异步请求
    /// </summary>
    /// <param name="notify"></param>
    public void SendAsync(Notification notify)
    {
        queue.Submit(notify);
    }

    /// <summary>
    /// 发送同步请求
    /// </summary>
    /// <param name="notify"></param>
    public void SendSync(Notification notify)
    {
        // Serialises concurrent SendSync callers; the caller blocks until the upload finishes, and
        // the reply is not returned here but goes through Dispatcher like an async one.
        lock (syncWebClient)
        {
            SendSyncNotification(syncWebClient, notify);
        }        
    }    

    /// <summary>
    /// 后台发送消息
    /// </summary>
    private void SendQueueMessage()
    {
        // Loops until the thread is aborted; a null from GetItem, returned when it wakes to an
        // empty queue, is skipped.
        while (true)
        {
            Notification notify = queue.GetItem();
            if (notify != null)
            {
                SendSyncNotification(asyncWebClient, notify);
            }
        }
    }

    private void SendSyncNotification(WebClient client, Notification notify)
    {
        WebException webException = null;
        string msgName = string.Empty;
        bool isZip = false;
        byte[] responseData = null;
        try
        {
            // msgName is read first so that a WebException thrown by the upload is still
            // dispatched under the message's name, with null responseData.
            msgName = notify.Name;
            string httpUrl = notify["http_url"] as string;
            isZip = bool.Parse(notify["http_zip"].ToString());
            byte[] postData = notify.Content as byte[];
            httpUrl = Singleton<HttpTranslateManager>.Instance.ChangeHttpHeadURL(httpUrl);

            GameLog.LogCtrl.Debug("HttpClientThread request msgName = "+msgName+"  url = " + httpUrl + " data = " + System.Text.Encoding.Default.GetString(postData));
            responseData = client.UploadData(httpUrl, WebRequestMethods.Http.Post, postData);
        }
        catch (WebException exp)
        {
            webException = exp;
        }
        //将返回数据进行分发
        Singleton<HttpTranslateManager>.Instance.Dispatcher(msgName, responseData, isZip, webException);
    }

    public void StopClientThread()
    {
        if (clientThread != null)
        {
            clientThread.Abort();
            clientThread = null;
        }
    }

    public void CancelAsync()
    {
        // Cancels any pending async operation and disposes both clients; nothing in this class
        // creates them again.
        syncWebClient.CancelAsync();
        syncWebClient.Dispose();

        asyncWebClient.CancelAsync();
        asyncWebClient.Dispose();
    }
}
