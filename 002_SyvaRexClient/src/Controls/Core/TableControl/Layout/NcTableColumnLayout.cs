/*
 * Holds one table column's saved layout (name, width, visibility and position among the visible
 * columns) as a serializable object with a parameterless constructor and plain read-write
 * properties.
 */
using System;

namespace SyvaRex.Client.Controls.Core.TableControl.Layout {
    [Serializable]
    public class NcTableColumnLayout {
        private string _Name;
        private int _Width;
        private bool _Visible;
        /// <summary>
        /// Nothing here ties VisibleIndex to Visible, so a hidden column keeps whatever index it
        /// was given.
        /// </summary>
        private int _VisibleIndex;

        public NcTableColumnLayout() {
        }

        public NcTableColumnLayout(string name, int width, bool visible, int visibleIndex) {
            _Name = name;
            _Width = width;
            _Visible = visible;
            _VisibleIndex = visibleIndex;
        }

        public string Name {
            get { return _Name;}
            set { _Name = value;}
        }

        public int Width {
            get { return _Width;}
            set { _Width = value;}
        }

        public bool Visible {
            get { return _Visible;}
            set { _Visible = value;}
        }

        public int VisibleIndex {
            get { return _VisibleIndex;}
            set { _VisibleIndex = value;}
        }
    }
}
