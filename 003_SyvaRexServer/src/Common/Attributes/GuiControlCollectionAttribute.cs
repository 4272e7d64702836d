/*
 * Describes GUI controls as attributes: GuiControlAttribute names one control's label key, control
 * name and control type, and an optional many-to-one type, while GuiControlCollectionAttribute
 * groups an array of them. Each control can be declared in one of two ways. One passes a single
 * key from which both names are built. The other passes both names explicitly.
 */
using SyvaRex.Server.Common.Attributes.Controls;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Server.Common.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class GuiControlCollectionAttribute : ASimpleCustomAttribute
    {
        /// <summary>
        /// The same array is also handed to the base constructor, so the field and the base hold
        /// the same reference.
        /// </summary>
        private readonly GuiControlAttribute[] _Controls;

        public GuiControlCollectionAttribute(GuiControlAttribute[] controls)
            : base(controls)
        {
            _Controls = controls;
        }
    }


    /// <summary>
    /// AllowMultiple is true, so one member can carry several control attributes.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public class GuiControlAttribute : ASimpleCustomAttribute
    {
        private string _LabelKey;
        private string _ControlName;
        private readonly System.Type _ManyToOneType;

        private CoreEnums.GuiControlType _ControlType;

        /// <summary>
        /// Names are derived from the key by wrapping it: a key "Price" gives label key
        /// "_PriceLabel" and control name "_PriceControl".
        /// </summary>
        public GuiControlAttribute(string controlKey, System.Type manyToOneType, CoreEnums.GuiControlType controlType)
        {
            _LabelKey = "_" + controlKey + "Label";
            _ControlName = "_" + controlKey + "Control";
            _ManyToOneType = manyToOneType;
            _ControlType = controlType;
        }

        /// <summary>
        /// This form takes the names as given and sets no many-to-one type, so ManyToOneType stays
        /// null.
        /// </summary>
        public GuiControlAttribute(string labelKey, string controlName, CoreEnums.GuiControlType controlType)
        {
            _LabelKey = labelKey;
            _ControlName = controlName;
            _ControlType = controlType;
        }

        public string LabelKey
        {
            get
            {
                return _LabelKey;
            }
            set
            {
                _LabelKey = value;
            }
        }

        public string ControlName
        {
            get
            {
                return _ControlName;
            }
            set
            {
                _ControlName = value;
            }
        }

        public CoreEnums.GuiControlType ControlType
        {
            get
            {
                return _ControlType;
            }
            set
            {
                _ControlType = value;
            }
        }

        public System.Type ManyToOneType
        {
            get
            {
                return _ManyToOneType;
            }
        }

        public System.Func<GuiControlAttribute, bool> Condition { get; set; }
    }
}
