/*
 * Column that shows a related object by its ListText property and edits it with an HTML select.
 * GetHtml and Editor read members by name at run time through Impromptu, so value and each item in
 * ds need properties named by ListText and ListValue. Optional delegates replace the display text
 * or the whole editor markup.
 */
using ImpromptuInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace MVCUI
{
	public class DropDownColumn:Column
	{
		private Func<Object, Object> itemFormatData;
		private Func<Object, Object> editItemFormatData;

		public DropDownColumn(string headerName, string dataField, object dataSource,  string dataSourceText, string dataSourceValue, Func<Object, Object> itemFormat=null,Func<Object, Object> editFormat=null,object attributes=null) : base(headerName, dataField, null, null)
		{
			this.itemFormatData = itemFormat;
			this.editItemFormatData = editFormat;
			this.DataSource = dataSource;
			this.ListText = dataSourceText;
			this.ListValue = dataSourceValue;
			this.Attributes = attributes;
		}

		
		public override object GetHtml(dynamic value)
		{
			// The ListText lookup runs even when a formatter is set; the formatter's result then
			// replaces it.
			dynamic val = Impromptu.InvokeGet(value, this.ListText);
			
			if(this.itemFormatData != null)
			{
				val=this.itemFormatData(value);
			}
			return val;
		}

		
		public override object Editor(string name, dynamic value, string obj,dynamic ds)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if(this.editItemFormatData != null)
			{
				// With an edit formatter no select is built; its result is the editor.
				stringBuilder.Append((object)this.editItemFormatData(value));
			}else{
				// For obj "Order", name "Customer" and ListValue "Id" this gives name
				// 'Order.Customer.Id' and id 'Order_Customer_Id'.
				stringBuilder.AppendLine(string.Format("<select name='{0}.{1}.{2}' id='{0}_{1}_{2}'>",obj,name, this.ListValue));
				// The placeholder has no selected attribute, so a browser shows it first when no
				// item matches.
				stringBuilder.AppendLine(string.Format("<option  value='-1'>Select item...</option>"));
				foreach (dynamic item in (IEnumerable)ds)
				{
					object listValue = Impromptu.InvokeGet(item, this.ListValue);
					object listTextvalue = Impromptu.InvokeGet(item, this.ListText);
					// Equals compares the texts by value, so separate strings with equal text match.
					if (!object.Equals(listTextvalue, Impromptu.InvokeGet(value, this.ListText)))
					{
						stringBuilder.AppendLine(string.Format("<option value='{0}'>{1}</option>", HttpUtility.HtmlEncode(listValue), HttpUtility.HtmlEncode(listTextvalue),obj,name));
					}
					else
					{
						stringBuilder.AppendLine(string.Format("<option selected='selected' value='{0}'>{1}</option>", HttpUtility.HtmlEncode(listValue), HttpUtility.HtmlEncode(listTextvalue),obj,name));
					}
				}
				stringBuilder.AppendLine("</select>");
			}
			// Returns the StringBuilder itself, not a string.
			return stringBuilder;
		}

	}
}
