/*
 * An empty interface that declares no members.
 */
namespace MelmeZo.Services
{
    public interface IWebSocketService
    {
    }
}
