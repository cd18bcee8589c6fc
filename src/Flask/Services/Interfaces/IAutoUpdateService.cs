/*
 * Declares one asynchronous check that returns a bool to its caller.
 */
namespace MelmeZo.Flask.Services.Interfaces
{
    public interface IAutoUpdateService
    {
        Task<bool> CheckForUpdate();
    }
}
