using System;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    public static class GridExtension
    {
        /// <summary>
        /// adds a view to the grid at the given position
        /// </summary>
        /// <param name="grid">grid</param>
        /// <param name="view">view to add</param>
        /// <param name="row">row</param>
        /// <param name="column">column</param>
        /// <param name="rowspan">number of rows to span</param>
        /// <param name="columnspan">number of columns to span</param>
        public static void AddChild(this Grid grid, View view, int row, int column, int rowspan = 1, int columnspan = 1)
        {
            // All arguments are checked before any attached property is set, so a bad call leaves
            // the view unchanged.
            if (row < 0)
            {
                throw new ArgumentOutOfRangeException("row");
            }

            if (column < 0)
            {
                throw new ArgumentOutOfRangeException("column");
            }

            // Spans must be at least 1; a span of 0 would leave the view without a cell.
            if (rowspan <= 0)
            {
                throw new ArgumentOutOfRangeException("rowspan");
            }

            if (columnspan <= 0)
            {
                throw new ArgumentOutOfRangeException("columnspan");
            }

            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            Grid.SetRow(view, row);
            Grid.SetRowSpan(view, rowspan);
            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnspan);

            // Row and column are set before the view is added, so the grid lays it out in its cell
            // right away.
            grid.Children.Add(view);
        }
    }
}
