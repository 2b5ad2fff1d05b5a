/*
 * A WebClient whose requests use one timeout, 5000 ms by default, for connecting and for reading
 * or writing, with keep-alive off and HTTP/1.0.
 */
using System;
using System.Net;

public class HttpRealizeWebClient:WebClient
{
    //time out 5s
    private static readonly int TIME_OUT_MS = 5000;

    private int timeout;
    public HttpRealizeWebClient()
    { 
        timeout = TIME_OUT_MS; 
    }

    public HttpRealizeWebClient(int timeoutMS)
    { 
        timeout = timeoutMS; 
    }

    protected override WebRequest GetWebRequest(Uri address)
    {
        // The cast assumes an http or https address.
        HttpWebRequest result = (HttpWebRequest)base.GetWebRequest(address);
        result.Timeout = timeout;
        result.ReadWriteTimeout = timeout;
        result.KeepAlive = false;
        result.ProtocolVersion = HttpVersion.Version10; 

        return result;
    }        
}
