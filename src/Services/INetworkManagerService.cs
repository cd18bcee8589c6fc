/*
 * An empty interface that declares no members, so it only marks a type.
 */
namespace MelmeZo.Services
{
    public interface INetworkManagerService
    {
    }
}
