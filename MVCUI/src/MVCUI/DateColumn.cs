/*
 * Date column whose display and editor can each be replaced by a supplied function. Without a
 * display function the value passes through unchanged. Without an edit function the editor is a
 * text input carrying a datepickergr attribute.
 */
using System;
using System.Web;
using MVCUI;

namespace MVCUI
{
    public class DateColumn : Column
    {
        Func<object, object> itemFormatData;
        Func<object, object> itemEditFormatData;
        public DateColumn(string headerName, string dataField, Func<object, object> itemFormat = null, Func<object, object> editFormat=null,object attributes = null)
            : base(headerName, dataField)
        {
            this.itemFormatData = itemFormat;
            this.itemEditFormatData = editFormat;
            Attributes = attributes;
        }
        public override object GetHtml(object value)
        {
            dynamic p = value;
            if (itemFormatData != null)
            {
                p = itemFormatData(p);
            }
            return p;

        }


        public override object Editor(string name, object value, string obj)
        {
            dynamic p = "";
            // The edit function gets only the value, not the field or object names.
            if (itemEditFormatData != null)
            {
                p = itemEditFormatData(value);
            }
            else
            {
                // Unlike the base editor, id and name are both objname.name, e.g.
                // id='Person.Born'. The value is attribute-encoded; Attributes is not.
                p = string.Format("<input type='text' name='{1}.{2}' id='{1}.{2}' datepickergr='dt' {3} value='{0}'/>",HttpUtility.HtmlAttributeEncode(Convert.ToString(value)), obj, name, Attributes);                
            }
            return p;
        }
    }
}
