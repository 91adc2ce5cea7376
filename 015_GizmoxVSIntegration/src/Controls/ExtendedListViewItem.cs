using System.Windows.Forms;

namespace Gizmox.VSIntegration.Controls
{
    /// <summary>
    /// Holds a listview item with checkbox context. 
    /// </summary>
    public class ExtendedListViewItem : ListViewItem
    {
        //Private members
        private bool mblnIsChecked = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedListViewItem"/> class.
        /// </summary>
        /// <param name="strText">The STR text.</param>
        public ExtendedListViewItem(string strText) : base(strText) {
            
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ExtendedListViewItem"/> is checked.
        /// </summary>
        /// <value><c>true</c> if checked; otherwise, <c>false</c>.</value>
        public bool IsChecked {
            get { return mblnIsChecked; }
            set { mblnIsChecked = value;}
        }
    }
}
