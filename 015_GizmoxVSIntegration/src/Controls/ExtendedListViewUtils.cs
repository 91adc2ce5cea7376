/*
 * Shows the sort direction in a list view by appending a marker to the sorted column's header
 * text, first stripping any marker from every header so repeated calls never stack them.
 */
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Controls
{
    /// <summary>
    /// List view helpers.
    /// </summary>
    public static class ExtendedListViewUtils
    {
        private const string mcntAscending = " \u25B2";
        private const string mcntDescending = " \u25BC";

        /// <summary>Marks the sorted column's header with the sort direction and clears the others.</summary>
        public static void SetSortIcon(ListView objListView, int intColumn, SortOrder enmOrder)
        {
            foreach (ColumnHeader objColumn in objListView.Columns)
            {
                string strText = objColumn.Text;
                if (strText.EndsWith(mcntAscending) || strText.EndsWith(mcntDescending))
                {
                    // Both markers are two characters long, so cutting the ascending length strips
                    // either one.
                    strText = strText.Substring(0, strText.Length - mcntAscending.Length);
                }
                // SortOrder.None, or any other column, leaves the header bare.
                if (objColumn.Index == intColumn && enmOrder != SortOrder.None)
                {
                    strText += enmOrder == SortOrder.Ascending ? mcntAscending : mcntDescending;
                }
                objColumn.Text = strText;
            }
        }
    }
}
