namespace MelmeZo.Flask.Errors
{
    /// <summary>
    /// An error the app reports to the user. Ignorable errors are expected states that need no
    /// notification; critical ones are failures of the device itself.
    /// </summary>
    public class DraridexError : Exception
    {
        public bool Critical { get; protected set; }
        public bool Ignorable { get; protected set; }

        public DraridexError()
        {
        }

        public DraridexError(string message) : base(message)
        {
        }
    }
}
