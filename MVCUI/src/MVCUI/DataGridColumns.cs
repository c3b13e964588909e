/*
 * Ordered list of grid columns. AddColumn appends one at the end, and the Columns setter replaces
 * the whole list.
 */
using System.Collections.Generic;
using MVCUI;

namespace MVCUI
{
    public class DataGridColumns
    {
        List<Column> columns = new List<Column>();

        public void AddColumn(Column column)
        {
            columns.Add(column);
        }
        public List<Column> Columns
        {
            get { return columns; }
            set { columns = value; }
        }
    }
}
