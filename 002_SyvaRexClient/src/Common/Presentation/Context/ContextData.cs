/*
 * Event arguments that carry a value holder fixed at construction, plus a settable source form,
 * form event state and event id.
 */
using System;
using SyvaRex.Client.Common.Presentation.Events;

namespace SyvaRex.Client.Common.Presentation.Context {
    public class ContextData: EventArgs {

        /// <summary>
        /// Constructor
        /// </summary>
        public ContextData() : this(null) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        public ContextData (AValueHolder value) {
            _Value = value;
        }

        /// <summary>
        /// Readonly, so the holder can only be set through a constructor; the parameterless
        /// constructor leaves it null.
        /// </summary>
        private readonly AValueHolder _Value;
        public AValueHolder Value {
            get {
                return _Value;
            }
        }

        /// <summary>
        /// Typed as object, so any form can be stored here and readers must cast it back.
        /// </summary>
        private object _SourceForm;
        public object SourceForm {
            get {
                return _SourceForm;
            }

            set {
                _SourceForm = value;
            }
        }

        /// <summary>
        /// Holds the default value of its type until a caller assigns it.
        /// </summary>
        private FormEventState _FormEventState;
        public FormEventState FormEventState {
            get {
                return _FormEventState;
            }
            
            set 
            {
                _FormEventState = value;
            }
        }


        private EventId _EventId;
        public EventId EventId{
            get
            {
                return _EventId;
            }

            set
            {
                _EventId = value;
            }
        }

    }
}
