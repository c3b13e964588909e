/*
 * Column that outputs each cell value as given or through an optional formatter delegate, keeping
 * extra attributes on the base.
 */
using System;
using System.Web;
using System.Web.Mvc;
namespace MVCUI
{
    public class CustomColumn : Column
    {
        private Func<Object, Object> itemFormatData;
        /// <summary>
        /// Both optional arguments default to null; a null itemFormat makes GetHtml a pass-through.
        /// </summary>
        public CustomColumn(string headerName, string dataField, Func<Object, Object> itemFormat =null, object attributes=null)
            : base(headerName, dataField, null, null)
        {
            this.itemFormatData = itemFormat;
            this.Attributes = attributes;
        }

         public override Object GetHtml(Object value)
        {
            dynamic val = value;
            if (itemFormatData != null)
            {
                val = itemFormatData(value);
            }
            return val;
        }
    }
}
