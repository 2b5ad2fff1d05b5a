/*
 * Enums for the HTTP side of the library: authentication schemes, plus parser states for chunked
 * bodies, request lines and CR/LF line endings.
 */
using System;

namespace WebSocketSharp.Net
{
    /// <summary>
    /// Marked as flags so schemes can be combined; 1, 8 and 32768 are each a distinct single bit,
    /// so Digest | Basic is 9.
    /// </summary>
    [Flags]
    public enum AuthenticationSchemes
    {
        None = 0,
        Digest = 1,
        Basic = 8,
        Anonymous = 32768
    }

    internal enum InputChunkState
    {
        None = 0,
        Body = 1,
        BodyFinished = 2,
        Trailer = 3
    }

    internal enum InputState
    {
        RequestLine = 0,
        Headers = 1
    }

    internal enum LineState
    {
        None = 0,
        CR = 1,
        LF = 2
    }
}
