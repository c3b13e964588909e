/*
 * Defines a grid column whose kind comes from a PreDefinedColumnsTypes value rather than a data
 * field. Its display output comes only from an optional formatter.
 */
using System;

namespace MVCUI
{
    public class PredefinedColumn:Column
    {
        PreDefinedColumnsTypes column;
        Func<object, object> itemFormatData;
        public PredefinedColumn(PreDefinedColumnsTypes column, string headerName = "", Func<object, object> itemFormat = null, object attributes = null)
            : base(headerName, "") // Since we are handling this columns differently, we don't need to pass data field.
        {
            this.column = column;
            // The base constructor already received headerName; it is assigned again here through
            // the property.
            this.HeaderName = headerName;
            itemFormatData = itemFormat;
            Attributes = attributes;
        }
        public PreDefinedColumnsTypes Column
        {
            get
            {
                return column;
            }
            set
            {
                column = value;
            }
        }
        public override object GetHtml(object value)
        {
            // Unlike BoolColumn, which falls back to the raw value, this column returns null when
            // no formatter is given.
            dynamic retValue = null;
            if (itemFormatData != null)
            {
                retValue = itemFormatData(value);
            }
            return retValue;
        }
    }
}
