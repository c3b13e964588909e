/*
 * Renders a boolean grid column, both as display output and as an editable HTML checkbox. An
 * optional formatter can replace the raw value before it is shown or edited. The header name and
 * data field go to the Column base class, and the extra HTML attributes are stored on that base.
 */
using System;

namespace MVCUI
{
    public class BoolColumn : Column
    {
        /// <summary>
        /// Optional mapping applied to the raw value. It stays null when no formatter is given.
        /// </summary>
        Func<object, object> itemFormatData;
        public BoolColumn(string headerName, string dataField, Func<object, object> itemFormat = null, object attributes = null)
            : base(headerName, dataField)
        {
            itemFormatData = itemFormat;
            Attributes = attributes;
        }
        public override object GetHtml(object value)
        {
            // Without a formatter the raw value is returned unchanged.
            dynamic retValue = value;
            if (itemFormatData!=null)
            {
                retValue = itemFormatData(value);
            }
            return retValue;
        }
        public override object Editor(string name, dynamic value, string obj)
        {
            dynamic retValue = "";
            if (itemFormatData != null)
            {
                value = itemFormatData(value);
            }
            var chk = "";
            // The value is dynamic, so after formatting it must be a bool at runtime; otherwise
            // this test throws a runtime binder exception.
            if (value)
            {
                chk = "checked='checked'";
            }
            // For obj "Order" and name "IsPaid", the checkbox gets name and id 'Order.IsPaid'. The
            // submitted value is always 'True', and an unchecked box posts nothing.
            retValue = string.Format("<input type='checkbox' name='{1}.{2}' id='{1}.{2}' value='True'  {3}/>", value, obj, name, chk);
            return retValue;
        }
    }
}
