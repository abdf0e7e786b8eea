namespace BE.Camera.Base
{
    /// <summary>
    /// Raised with the text of one chunk received from the other side of a socket.
    /// </summary>
    public delegate void OnMsgRecieveEvent(string msg);
}
