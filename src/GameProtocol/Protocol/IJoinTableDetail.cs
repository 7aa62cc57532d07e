/*
 * Lets any type that carries a game ID and a table ID as strings be handled in the same way.
 */
namespace GameProtocol.Protocol
{
    public interface IJoinTableDetail
    {
        string GameId { get; set; }
        string TableId { get; set; }
    }
}
