/*
 * Serves as a data-contract-serializable base for settings objects and reports property changes to
 * listeners through PropertyChanged.
 */
namespace SyvaRex.Server.Data.Core.Settings {
    using SyvaRex.Server.Data.Settings;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The KnownType attributes let the data contract serializer accept these four types wherever a
    /// BaseApplicationSettings is declared.
    /// </summary>
    [SerializableAttribute()]
    [DataContractAttribute()]
    [KnownTypeAttribute(typeof(SearchFilterSettings))]
    [KnownTypeAttribute(typeof(ApplicationSettings))]
    [KnownTypeAttribute(typeof(Security))]
    [KnownTypeAttribute(typeof(GenericTableFormSettings))]
    public class BaseApplicationSettings : IBaseApplicationSettings, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Passes the given sender on unchanged, so it need not be this instance, and does nothing
        /// when there are no subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Copying the handler to a local first keeps a subscriber removed between the null
            // check and the call from causing a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(sender, e);
            }
        }

        public void Save()
        {
        }

        public void Reload()
        {
        }
    }
}
