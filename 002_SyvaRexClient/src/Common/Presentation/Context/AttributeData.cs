/*
 * Holds a field's initial value together with a flag saying whether that value was loaded.
 */
namespace SyvaRex.Client.Common.Presentation.Context
{
    /// <summary>
    /// Aux class for fields value initialization
    /// </summary>
    public class AttributeData
    {
        /// <summary>
        /// Leaves IsLoaded false and Value null.
        /// </summary>
        public AttributeData()
        {
        }

        public AttributeData(bool isLoaded, object value)
        {
            IsLoaded = isLoaded;
            Value = value;
        }

        public bool IsLoaded { get; set; }

        public object Value { get; set; }
    }
}
