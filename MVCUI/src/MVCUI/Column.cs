/*
 * Abstract base for grid columns. It holds a header label, a data field name, an optional grid
 * configuration and data source, list text and value names, an editable flag, and extra input
 * attributes. GetHtml returns the cell value unchanged, and Editor builds a text input. Subclasses
 * override either or both.
 */
using System;
using System.Web;
using MVCUI;

namespace MVCUI
{
    public abstract class Column
    {
        string headerName = "";
        string dataField = "";
        GridConfiguration configuration = null;
        object dataSource = null;
        private string listText = "";
        private string listValue = "";
        public object Attributes
        {
            get { return attributes; }
            // A null value is ignored, so the earlier text (empty by default) stays. Otherwise
            // every { and } is removed from the value's string form, so the rest can be placed
            // inside an input tag.
            set {
                if(value!=null)
                attributes = value.ToString().Replace("{", "").Replace("}", "");
            }
        }

        public Column() { 
        
        }
        public Column(string headerName, string dataField, GridConfiguration configuration=null, object dataSource=null)
        {
            this.headerName = headerName;
            this.dataField = dataField;
            this.configuration = configuration;
            this.dataSource = dataSource;
        }
        public string ListText
        {
            get { return listText; }
            set { listText = value; }
        }

        private object attributes = "";
        private bool editable = true;

        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }
        public string ListValue
        {
            get { return listValue; }
            set { listValue = value; }
        }
        public string HeaderName
        {
            get { return headerName; }
            set { headerName = value; }
        }

        public string DataField
        {
            get { return dataField; }
            set { dataField = value; }
        }
        public GridConfiguration Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }
        /// <summary>
        /// Display hook. The base version hands the raw value back for subclasses to reshape.
        /// </summary>
        public virtual object GetHtml(object value)
        {
            return value;
        }
        public virtual object Editor(string name, object value,string objname)
        {
            // For name "Age", objname "Person" and value 5, this gives id='Person_Age'
            // name='Person.Age' value='5'. Only the value is attribute-encoded; Attributes is
            // inserted as it stands.
            return string.Format("<input {3} type='text' id='{2}_{1}' name='{2}.{1}' value='{0}'/>", HttpUtility.HtmlAttributeEncode(Convert.ToString(value)), name,objname, Attributes);
        }
        public virtual object Editor(string name, object value, string objname,object ds)
        {
            return string.Format("<input {3} type='text' id='{2}_{1}' name='{2}.{1}' value='{0}'/>", HttpUtility.HtmlAttributeEncode(Convert.ToString(value)), name, objname, Attributes);
        }
    }
}
