namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// The return code of a component's configuration and dependency calls.
    /// </summary>
    public enum iBoltConfigRC
    {
        OK,
        DependenciesFailed
    }

    /// <summary>
    /// The dynamic settings handed to a component's configuration (IComponentConfig).
    /// </summary>
    public class ObjectStruct
    {
    }

    /// <summary>
    /// A group an adaptor is listed under in the studio's toolbox.
    /// </summary>
    public class iBComponentGroup
    {
    }

    /// <summary>
    /// The resource settings of a project. Resource_Type_ID values come from the shared LastID.
    /// </summary>
    public class iBResourceSettings : System.ComponentModel.INotifyPropertyChanged
    {
        public static int LastID;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the views that the settings changed as a whole.
        /// </summary>
        public void RaisePropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Empty));
        }
    }
}
