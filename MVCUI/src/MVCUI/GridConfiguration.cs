/*
 * Holds the settings for one grid: the names of its delete, edit and update actions, whether
 * sorting is enabled, the page size, whether to register the jQuery date picker with its options,
 * and the background color of a selected row. The constructor sets only the three action names.
 * Every other setting keeps its field default until its property is assigned. Each property reads
 * and writes its backing field directly, with no validation, so any value a caller sets is stored
 * as given.
 */
using System.Web.Mvc;
using System.Linq.Expressions;
using System.Web.Script.Serialization;
using System.Net.Mail;
using System.Xml.Serialization;

namespace MVCUI
{
    public class GridConfiguration
    {
        /// <summary>
        /// Action names default to empty strings, so they are never null unless a setter assigns
        /// null.
        /// </summary>
        string deleteAction = "";
        string editAction = "";
        string updateAction = "";
        bool sortable = true;
        /// <summary>
        /// Default page size. PageSize accepts any int, including zero or negative values.
        /// </summary>
        int pageSize = 10;
        bool jQueryDatePicker = true;
        /// <summary>
        /// Has no initializer, so the options stay null until JQueryDatePickerOptions is set.
        /// </summary>
        string jQueryDatePickerOptions;
        /// <summary>
        /// Hex color string used as the default highlight for a selected row.
        /// </summary>
        string selectedRowBgColor = "#ededed";

        /// <summary>
        /// Only the three action-name arguments are stored; all other settings keep their defaults.
        /// </summary>
        public GridConfiguration(string deleteActionMethod = "", string editActionMethod = "",string updateActionMethod="", bool pager=true)
        {
            deleteAction = deleteActionMethod;
            editAction = editActionMethod;
            updateAction = updateActionMethod;
        }
        public string DeleteAction
        {
            get
            {
                return deleteAction;
            }
            set
            {
                deleteAction = value;
            }
        }
        public string EditAction
        {
            get
            {
                return editAction;
            }
            set
            {
                editAction = value;
            }
        }
        public string UpdateAction
        {
            get
            {
                return updateAction;
            }
            set
            {
                updateAction = value;
            }
        }
        public int PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
            }
        }
        public bool Sortable
        {
            get
            {
                return sortable;
            }
            set
            {
                sortable = value;
            }
        }
        public bool RegisterJQueryDatePicker
        {
            get
            {
                return jQueryDatePicker;
            }
            set
            {
                jQueryDatePicker = value;
            }
        }
        public string JQueryDatePickerOptions
        {
            get
            {
                return jQueryDatePickerOptions;
            }
            set
            {
                jQueryDatePickerOptions = value;
            }
        }
        public string SelectedRowBgColor
        {
            get
            {
                return selectedRowBgColor;
            }
            set
            {
                selectedRowBgColor = value;
            }
        }
    }
}
