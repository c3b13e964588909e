/*
 * Plain column that keeps the base text-input editor. Only its display can be reshaped, by an
 * optional function; without one, GetHtml returns the value unchanged.
 */
using System;
using MVCUI;

namespace MVCUI
{
    public class TextColumn : Column
    {
        Func<object, object> itemFormatData;
        
        public TextColumn(string headerName, string dataField,Func<object, object> itemFormat = null, object attributes = null)
            : base(headerName, dataField)
        {

            this.itemFormatData = itemFormat;
            // Goes through the base setter, so braces are stripped and null keeps the empty
            // default.
            Attributes = attributes;
        }
        public override object GetHtml(object value)
        {
            dynamic p = value;
            if (itemFormatData != null)
            {
                p = itemFormatData(value);
            }
            return p;

        }


   
    }
}
