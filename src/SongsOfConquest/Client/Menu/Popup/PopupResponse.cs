namespace SongsOfConquest.Client.Menu.Popup
{
    /// <summary>
    /// The answer to a popup: whether it was confirmed, and the text typed into it.
    /// </summary>
    public class PopupResponse
    {
        public PopupResponse(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; }

        public string Message { get; set; }
    }
}
