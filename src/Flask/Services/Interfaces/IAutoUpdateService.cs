namespace MelmeZo.Flask.Services.Interfaces
{
    public interface IAutoUpdateService
    {
        void Start();
        Task<bool> CheckForUpdate();
    }
}
