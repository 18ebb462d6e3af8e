/*
 * Pairs display text with an arbitrary object, so a combo box shows Contents through ToString
 * while code reads the Tag of the chosen item.
 */
using System;

namespace CommonClasses
{
    public class ComboBoxItem
    {

        public ComboBoxItem()
        {

        }

        /// <summary>
        /// Values are stored as given, so a null contents makes ToString return null; the
        /// parameterless constructor leaves Contents empty and Tag null.
        /// </summary>
        public ComboBoxItem( string contents, object tag )
        {
            _Contents = contents;
            _Tag = tag;
        }

        public override String ToString()
        {
            return _Contents;
        }

        public String Contents
        {
            get
            {
                return _Contents;
            }
            set
            {
                _Contents=value;
            }
        }

        public object Tag
        {
            get {
                return _Tag;
            }
            set
            {
                _Tag = value;
            }
        }

        private String _Contents = String.Empty;
        private object _Tag;

    }
}
