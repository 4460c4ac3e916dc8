namespace Evrario
{
    /// <summary>
    /// Who the client speaks as: the player id the server gave when the player was created.
    /// </summary>
    public class AuthDetails
    {
        public string authPlayerId;
    }
}
