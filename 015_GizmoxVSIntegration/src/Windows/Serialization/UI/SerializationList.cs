/*
 * A ListView of serialization exceptions that can print its rows through a print preview.
 * PrintPreview wires a PrintDocument to OnPrintPage and shows it in a modal preview dialog.
 * OnPrintPage draws the title and as many rows as fit on each page, resuming from a row cursor
 * kept in a field so that each page starts where the last one stopped.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
    /// <summary>
    /// Which members the member list shows.
    /// </summary>
    public enum SerializationMembersView
    {
        Unkown,
        Fields,
        Types
    }

    /// <summary>
    /// The list of serialization exceptions, which can be printed.
    /// </summary>
    public class SerializationList : ListView
    {
        #region Members

        private string mstrTitle = "";
        private bool mblnFitToPage = false;
        /// <summary>
        /// Index of the next row to print, shared across the pages of one print run.
        /// </summary>
        private int mintPrintIndex = 0;

        #endregion

        #region Properties

        /// <summary>Title printed on top of each page.</summary>
        public string Title
        {
            get { return mstrTitle; }
            set { mstrTitle = value; }
        }

        /// <summary>Whether the columns are scaled to the page width when printed.</summary>
        public bool FitToPage
        {
            get { return mblnFitToPage; }
            set { mblnFitToPage = value; }
        }

        #endregion

        #region Methods

        /// <summary>Shows the print preview of the list.</summary>
        public void PrintPreview()
        {
            using (PrintDocument objDocument = new PrintDocument())
            using (PrintPreviewDialog objDialog = new PrintPreviewDialog())
            {
                // The cursor is reset on every run, so a second rendering of the same document,
                // such as printing from the preview, starts again at the first row instead of past
                // the last.
                objDocument.BeginPrint += delegate { mintPrintIndex = 0; };
                objDocument.PrintPage += OnPrintPage;
                objDialog.Document = objDocument;
                objDialog.ShowDialog(this);
            }
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle objBounds = e.MarginBounds;
            float fltY = objBounds.Top;
            int intWidth = 0;
            foreach (ColumnHeader objColumn in this.Columns)
            {
                intWidth += objColumn.Width;
            }
            // With FitToPage on, columns of 200 and 300 on a margin area 750 wide give a scale of
            // 1.5. With it off, or with a total column width of 0, rows print at their on-screen
            // widths.
            float fltScale = (mblnFitToPage && intWidth > 0) ? (float)objBounds.Width / intWidth : 1f;
            float fltLine = this.Font.GetHeight(e.Graphics) + 2;

            if (!string.IsNullOrEmpty(mstrTitle))
            {
                e.Graphics.DrawString(mstrTitle, this.Font, Brushes.Black, objBounds.Left, fltY);
                fltY += fltLine * 2;
            }

            // Rows are drawn until all are printed or the next line would cross the bottom margin.
            while (mintPrintIndex < this.Items.Count && fltY + fltLine <= objBounds.Bottom)
            {
                ListViewItem objItem = this.Items[mintPrintIndex++];
                float fltX = objBounds.Left;
                // With no columns only the first cell is drawn, and it spans the whole margin
                // width.
                for (int intIndex = 0; intIndex < objItem.SubItems.Count && intIndex < Math.Max(1, this.Columns.Count); intIndex++)
                {
                    float fltColumnWidth = this.Columns.Count > 0 ? this.Columns[intIndex].Width * fltScale : objBounds.Width;
                    e.Graphics.DrawString(objItem.SubItems[intIndex].Text, this.Font, Brushes.Black, new RectangleF(fltX, fltY, fltColumnWidth, fltLine));
                    fltX += fltColumnWidth;
                }
                fltY += fltLine;
            }
            // Asks for another page while rows remain, and the title is printed again on that
            // page.
            e.HasMorePages = mintPrintIndex < this.Items.Count;
        }

        #endregion
    }
}
