/*
 * Column for secret values. The display shows a fixed mask unless a format function is given, and
 * the editor renders a password input unless an edit function is given.
 */
using System;
using MVCUI;

namespace MVCUI
{
    public class PasswordColumn : Column
    {
         Func<object, object> itemFormatData;
         Func<object, object> itemEditFormatData;
        
        public PasswordColumn(string headerName, string dataField, Func<object, object> itemFormat = null, Func<object, object> itemEditor = null,object attributes=null)
            : base(headerName, dataField)
        {
            this.itemFormatData = itemFormat;
            this.itemEditFormatData = itemEditor;
            Attributes = attributes;
        }
        public override object GetHtml(object value)
        {
            // The mask is the same whatever the value, so length and content are not shown.
            dynamic p = "*****";
            if (itemFormatData != null)
            {
                p = itemFormatData(value);
            }
            return p;

        }

        public override object Editor(string name, object value, string objname)
        {
            dynamic p = "";
            if (itemEditFormatData != null)
            {
                p = itemEditFormatData(value);
            }
            else
            {
                // The template has no {0} slot, so the passed value never reaches the markup and
                // the field always starts empty.
                p = string.Format(  "<input type='password' name='{1}.{2}' id='{1}.{2}' {3} value=''/>",value, objname, name, Attributes);                
            }
            return p;
        }
    }
}
