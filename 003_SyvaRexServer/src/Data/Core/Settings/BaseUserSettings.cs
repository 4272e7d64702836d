/*
 * Serializable base for user settings that raises PropertyChanged; the KnownType attribute lets
 * data-contract serialization accept UserSettings where this base type is declared.
 */
namespace SyvaRex.Server.Data.Core.Settings {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract()]
    [KnownType(typeof(SyvaRex.Server.Data.Settings.UserSettings))]
    public class BaseUserSettings :
        IBaseUserSettings, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value has been set
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Does nothing when no handler is subscribed; the given sender is passed on as is, not
            // replaced by this instance.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(sender, e);
            }
        }
    }
}
