/// <summary>
/// Callback signature receiving a bool status and a byte array of content.
/// </summary>
public delegate void UpdateResultBytes(bool _status, byte[] _content);
