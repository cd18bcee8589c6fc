/*
 * An empty interface that declares no members for implementers to supply.
 */
namespace MelmeZo.Services
{
    public interface IAuthenticationService
    {
    }
}
