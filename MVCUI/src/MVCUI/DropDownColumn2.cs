/*
 * Drop-down column variant in which the cell shows the value unchanged or formatted, and the
 * select posts under obj.dataFieldId rather than a path through the list value property. An item
 * is selected when its text, turned into a string, equals value, so value is expected to hold the
 * display text.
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
	public class DropDownColumn2:Column
	{
		private Func<Object, Object> itemFormatData;
		private Func<Object, Object> editItemFormatData;
		/// <summary>
		/// Names the posted field; the select uses it in place of the data field.
		/// </summary>
		private string dataFieldId="";

		public DropDownColumn2(string headerName, string dataField,string dataFieldId, object dataSource,  string dataSourceText, string dataSourceValue, Func<Object, Object> itemFormat=null,Func<Object, Object> editFormat=null,object attributes=null) : base(headerName, dataField, null, null)
		{
			this.itemFormatData = itemFormat;
			this.editItemFormatData = editFormat;
			this.DataSource = dataSource;
			this.ListText = dataSourceText;
			this.ListValue = dataSourceValue;
			this.dataFieldId=dataFieldId;
			this.Attributes = attributes;
		}

		
		public override object GetHtml(Object value)
		{
			dynamic val = value;
			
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
				stringBuilder.Append((object)this.editItemFormatData(value));
			}else{
				// Attributes goes into the opening tag through its string form; obj "Order" and
				// dataFieldId "CustomerId" give name 'Order.CustomerId'.
				stringBuilder.AppendLine(string.Format("<select name='{0}.{1}' id='{0}_{1}' {2}>",obj,this.dataFieldId,Attributes));
				// The bare value attribute gives the placeholder an empty value, so choosing it
				// posts an empty string.
				stringBuilder.AppendLine(string.Format("<option  value>Select item...</option>"));
				foreach (dynamic item in (IEnumerable)ds)
				{
					object listValue = Impromptu.InvokeGet(item, this.ListValue);
					object listTextvalue = Impromptu.InvokeGet(item, this.ListText);
					if (listTextvalue.ToString() != value)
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
			return stringBuilder;
		}

	}
}
