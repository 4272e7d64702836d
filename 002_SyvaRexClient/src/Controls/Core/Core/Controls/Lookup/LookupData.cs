/*
 * Event data for a lookup that carries either one identifier, which also becomes the only entry of
 * Ids, or a list of selected objects; otherwise Ids starts empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SyvaRex.Client.Controls.Core.Core.Controls.Lookup
{
    public class LookupData : EventArgs
    {
        private readonly object _Id;
        private readonly IList _SelectedObjects = new ArrayList();
        
        public LookupData()
        {
            Ids = new List<object>();
        }

        public LookupData(IList objects)
        {
            Ids = new List<object>();
            // Keeps a reference to the caller's list rather than a copy, so later changes to that
            // list show through SelectedObjects; Id stays null here.
            _SelectedObjects = objects;
        }
        
        public LookupData(object id)
        {
            Ids = new List<object>();
            _Id = id;
            Ids.Add(id);
        }
        
        public object Id
        {
            get
            {
                return _Id;
            }
        }

        public IList SelectedObjects
        {
            get
            {
                return _SelectedObjects;
            }
        }

        public IList Ids { get; set; }
    }
}
