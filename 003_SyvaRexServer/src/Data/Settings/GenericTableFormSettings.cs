using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Settings;

namespace SyvaRex.Server.Data.Settings
{
    /// <summary>
    /// Settings group of the generic table forms.
    /// </summary>
    [Serializable]
    [DataContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GenericTableFormSettings : BaseApplicationSettings
    {
        public override string ToString()
        {
            return LocalizationManager.GetLocalizedText(typeof(GenericTableFormSettings).FullName);
        }
    }
}
