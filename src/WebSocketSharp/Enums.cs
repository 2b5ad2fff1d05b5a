/*
 * WebSocket enums for byte order, compression, frame header fields, frame opcodes and connection
 * state.
 */
namespace WebSocketSharp
{
    public enum ByteOrder : byte
    {
        Little = 0,
        Big = 1
    }

    public enum CompressionMethod : byte
    {
        None = 0,
        Deflate = 1
    }

    /// <summary>
    /// Fin, Mask and Rsv each model a single frame header bit, so only 0 and 1 occur.
    /// </summary>
    internal enum Fin : byte
    {
        More = 0,
        Final = 1
    }

    internal enum Mask : byte
    {
        Unmask = 0,
        Mask = 1
    }

    /// <summary>
    /// Values are the WebSocket frame opcodes; 3 to 7 and 11 to 15 are reserved by the protocol and
    /// have no member here.
    /// </summary>
    public enum Opcode : byte
    {
        Cont = 0,
        Text = 1,
        Binary = 2,
        Close = 8,
        Ping = 9,
        Pong = 10
    }

    internal enum Rsv : byte
    {
        Off = 0,
        On = 1
    }

    public enum WebSocketState : ushort
    {
        Connecting = 0,
        Open = 1,
        Closing = 2,
        Closed = 3
    }
}
