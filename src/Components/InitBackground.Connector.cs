using System.Windows.Markup;

namespace MelmeZo.Components
{
    /// <summary>
    /// The drawing this control wires up is missing from the program, so it stays a blank
    /// placeholder: nothing is loaded and no shape field is connected.
    /// </summary>
    public partial class InitBackground
    {
        public void InitializeComponent()
        {
            _contentLoaded = true;
        }

        void IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }
}
