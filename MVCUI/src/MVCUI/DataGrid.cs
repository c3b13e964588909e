/*
 * Renders an IQueryable of dynamic rows as an HTML table with sorting, paging, row selection,
 * inline editing and two-step deletion, all driven by query-string parameters whose names start
 * with the grid name. DataGridView reads the current request, sorts and pages the rows, and then
 * writes headers, rows and pager links into one StringBuilder. Every link it emits is the current
 * URL with one grid parameter set or removed, so each click reloads the page with the new state.
 * The private helpers read those prefixed parameters and build the update form's page suffix.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using Microsoft.CSharp;
using System.Web.Mvc;
using System.Web;
using System.Configuration;
using System.Web.Routing;
using System.Dynamic;
using ImpromptuInterface;


namespace MVCUI
{
    public static class DataGrid
    {
        /// <summary>
        /// Assigned on every DataGridView call; being static, it is shared by all callers and
        /// threads rather than held per grid.
        /// </summary>
        private static string gridName = "";

        /// <summary>
        /// Per-cell output comes from the column objects, through GetHtml for display and Editor
        /// for the row being edited. Delete, Edit and Select cells fall back to built-in links when
        /// GetHtml returns null.
        /// </summary>
        public static MvcHtmlString DataGridView(this HtmlHelper helper, IQueryable<dynamic> Model, string GridName,
            GridConfiguration configuration, DataGridColumns columns, 
            Func<dynamic, dynamic> deleteTemplate = null,
            Func<dynamic, dynamic, dynamic> editTemplate = null)
        {
            IEnumerable<dynamic> model = Model;
            // Taken before paging, so the pager at the end counts every row, not just the visible
            // page.
            int count = Model.Count();
            int currpage = 1;
            gridName = GridName;
            
            // AbsoluteUri includes the query string, so each link built from url keeps the other
            // parameters already on the page.
            RequestContext context = HttpContext.Current.Request.RequestContext;
            var url = context.HttpContext.Request.Url.AbsoluteUri;

            // Sorting runs only when a "sort" parameter exists. The empty-model early return below
            // is therefore reached only on sorted requests; an unsorted empty model still renders
            // an empty table and pager.
            if(GetQueryParam(context,GridName,"sort")!=null)
            { 
            dynamic firstRow;
            
            if (count == 0) return new MvcHtmlString("");

            string sortColumn = GetQueryParam(context, GridName, "sort");

            firstRow = model.First();

            // Valid sort keys are the member names of the first row, so a "sort" value that names
            // no member leaves the order unchanged.
            IEnumerable<string> columnList = Impromptu.GetMemberNames(firstRow);
            bool ok = columnList.AsQueryable().Contains(sortColumn);
            if (ok)
            {
                if (GetQueryParam(context, GridName, "sorttype") == "desc")
                {
                    Func<dynamic, dynamic> sel = (x) => Impromptu.InvokeGet(x, sortColumn);

                    
                    // AsEnumerable moves ordering into memory, because the key selector reads the
                    // property dynamically and cannot be turned into a query expression.
                    model = Model.AsEnumerable().OrderByDescending(sel);
                }

                // A sorttype that is neither "desc" nor "asc" applies no ordering, even when the
                // column is valid.
                if (GetQueryParam(context, GridName, "sorttype") == "asc")
                {
                    Func<dynamic, dynamic> sel = (x) => Impromptu.InvokeGet(x, sortColumn);
                  
                    model = Model.AsEnumerable().OrderBy(sel);
                }
            }
            }
            string page = GetQueryParam(context, GridName, "page");
            if (page != null)
            {
                try
                {
                  // A value that does not parse leaves currpage at 1, so the grid shows the first
                  // page.
                  currpage = int.Parse(page);
                }
                catch (Exception)
                {
                }
                // Example: page=3 with PageSize 10 skips 20 rows and takes rows 21 to 30.
                model = model.Skip((currpage-1)*configuration.PageSize).Take(configuration.PageSize);
            }
            else
            {
                model = model.Take(configuration.PageSize);
            }
            
            
            
            
            StringBuilder str = new StringBuilder();
            // In edit mode the whole table sits inside one form, so the Update link can post every
            // editor in the edited row. The action adds the current page, e.g. "?gpage=2" for grid
            // "g", so the post returns to that page.
            if (IsEditMode(GridName, context))
            {
                str.AppendLine(
                    string.Format("<form  id='{0}UpdateForm' name='{0}UpdateForm' action='{1}' method='POST'>"
                    ,GridName,HttpUtility.HtmlAttributeEncode(configuration.UpdateAction +GetParamIfNotEmpty(GridName,"page",page)))
                    );
            }
            str.AppendLine(
                string.Format("<table class='table table-hover table-condensed' id='{0}'>",GridName)); 
     
            str.Append("<thead><tr>");

            // Adds a hidden Id column to the caller's column list, so every row has a cell
            // carrying its Id.
            columns.Columns.Add(new TextColumn("Id", "Id", null, null));

            foreach (Column column in columns.Columns)
            {
                if (column.DataField =="Id")
                    str.Append("<th style='display:none;'>");
                else
                 str.Append("<th>");

                // Predefined (action) columns never get sort links.
                if (configuration.Sortable && column as PredefinedColumn==null)
                {
                  // The header link flips the direction. With no sorttype or "asc" it asks for
                  // "desc", otherwise for "asc". Page is removed so the new order starts on page
                  // 1.
                  if(GetQueryParam(context, GridName, "sorttype") == null || GetQueryParam(context, GridName, "sorttype") == "asc")
                  {
                    string sortUrl=url;

                    sortUrl = sortUrl.SetUrlParameter("sort", column.DataField,GridName);

                    sortUrl = sortUrl.SetUrlParameter("sorttype", "desc",GridName);

                    sortUrl = sortUrl.RemoveUrlParameter("page",GridName);
                    
                    
                    
                    str.AppendLine(string.Format("<a href='{0}'>{1}</a>",HttpUtility.HtmlAttributeEncode(sortUrl), column.HeaderName, "desc",GridName));
                  }
                    else
                  {
                      string sortUrl=url;
                      sortUrl = sortUrl.SetUrlParameter("sort", column.DataField,GridName);

                      sortUrl = sortUrl.SetUrlParameter("sorttype", "asc",GridName);

                    sortUrl = sortUrl.RemoveUrlParameter("page",GridName);
                  
                    
                    str.AppendLine(string.Format("<a href='{0}'>{1}</a>", HttpUtility.HtmlAttributeEncode(sortUrl), column.HeaderName, "asc",GridName));

                    
                  }
                
                }
                else
                {
                    str.Append(column.HeaderName);
                    
                }
                

                str.Append("</th>");
            }

            str.Append("</tr></thead>");
            str.Append("<tbody>");

            foreach (dynamic data in model)
            {
               // "bgColor" followed by the Id is a placeholder in the row tag. The Select column
               // later replaces it with a background style or with nothing, e.g. "bgColor7"
               // becomes style='background-color:…;' when row 7 is selected.
               str.Append("<tr id='" +data.Id +"' bgColor" + data.Id + ">");

               // The row's runtime type name is passed to Editor along with the field name and
               // value.
               string typeName = data.GetType().Name;

                foreach (Column column in columns.Columns)
                {
                    if (column.DataField == "Id")
                        str.Append("<td style='display:none;'>");
                    else
                        str.Append("<td>");


                    // Starts as an empty string, so action cells that match no case below are
                    // written empty.
                    dynamic cellHtml = "";


                    if (column as PredefinedColumn !=null)
                    {
                        string dataid = Convert.ToString(data.Id);

                        string hrefval;
                       if( (column as PredefinedColumn).Column==PreDefinedColumnsTypes.Delete)
                        {
                            // Deletion takes two requests. The first click only adds deleteid to
                            // the URL; the reload then shows Confirm and Cancel in the matching
                            // row.
                            string delid = GetQueryParam(context, GridName, "deleteid");
                           if(string.IsNullOrEmpty(delid))
                              {
                                     
                        string deleteUrl=url;
                        
                        deleteUrl =   deleteUrl.SetUrlParameter("deleteid", dataid,GridName);
                        deleteUrl =   deleteUrl.RemoveUrlParameter("edit",GridName);

                        hrefval = HttpUtility.HtmlAttributeEncode(deleteUrl);
                       
 

                              // A non-null GetHtml result replaces the default delete link.
                              cellHtml = column.GetHtml(data);
                              if (cellHtml == null)
                              {
                                  cellHtml = cellHtml + string.Format("<a href='{2}' class='{1}Delete' id='{1}DeleteButton'>{0}</a>"
                                      ,column.HeaderName,GridName,hrefval);
                              }
                              }
                             else
                              {
    
                                 // While a deletion is pending, only the matching row shows
                                 // controls; the delete cells of other rows stay empty.
                                 if (dataid == delid)
                                  {
                                      if (configuration.DeleteAction == "")
                                      {
                                        // Writes the current URL into the shared configuration
                                        // object, so later renders with that object post to this
                                        // URL too.
                                        configuration.DeleteAction = url;
                                      }
                                       
                                        // A hidden form posts the row Id as "deleteid" to
                                        // DeleteAction. The Confirm link submits it by script,
                                        // using the form's name on document.
                                        string deleteForm = 
                                            string.Format(@"<form name='{0}DeleteForm' id='{0}DeleteForm' style='display:none;' action='{1}' method='post'>
                                                            <input type='text' name='deleteid' id='deleteid' value='{2}' />
                                                        </form>",
                                            GridName, HttpUtility.HtmlAttributeEncode(configuration.DeleteAction), data.Id);
                                        string confirmLink =
                                                      string.Format("<a href='javascript:  document.{1}DeleteForm.submit()' class='{1}Delete' id='{1}DeleteButton'>Confirm</a>{2}"
                                                      , column.HeaderName, GridName, deleteForm);
                                        string deleteHtml =confirmLink+ string.Format(" <a href='{0}' class='{1}Cancel' id='{1}CancelButton'>Cancel</a>",
                                        HttpUtility.HtmlAttributeEncode(url.RemoveUrlParameter("deleteid",GridName).RemoveUrlParameter("edit",GridName)), GridName
                                        );

                                       cellHtml = deleteHtml;
                                  }
                               
                              }

                            
                            
                            
                              
                        }
                        
                       if(( column as PredefinedColumn).Column==PreDefinedColumnsTypes.Edit)
                        {
                            // Setting edit also removes deleteid, so a pending deletion is dropped
                            // when editing starts.
                            string editUrl= (url.SetUrlParameter("edit", dataid,GridName));
                            editUrl =  editUrl.RemoveUrlParameter("deleteid",GridName);
                            
                        if (!IsEditMode(GridName, context))
                        {
                           
                            cellHtml = string.Format("<a href='{2}' class='{1}Edit' id='{1}EditButton'>{0}</a>",
                            column.HeaderName, GridName, HttpUtility.HtmlAttributeEncode(editUrl));
                        }
                        else
                        {
                            // In edit mode, only the edited row shows Cancel (edit removed from
                            // the URL) and Update (submits the surrounding form). Edit cells of
                            // other rows stay empty.
                            if (Convert.ToString(data.Id) == GetQueryParam(context, GridName, "edit"))
                            {
                           
                                cellHtml = string.Format("<a href='{2}' class='{1}Edit' id='{1}CancelButton'>Cancel</a>"
                                                 , column.HeaderName, GridName, 
                                          HttpUtility.HtmlAttributeEncode(url.RemoveUrlParameter("edit",GridName)));
                                cellHtml = cellHtml + string.Format(" <a href='javascript: document.{1}UpdateForm.submit(); void(0); ' class='{1}Edit' id='{1}UpdateButton'>Update</a>"
                                                 , column.HeaderName, GridName);
                            } 
                           
                        }
                        }
                        
                        
                        
                        if((column as PredefinedColumn).Column==PreDefinedColumnsTypes.Select)
                        {
                            cellHtml=column.GetHtml(data);
 
                            if(cellHtml == null)
                            {
                                // The row tag was already appended, so its placeholder is patched
                                // inside the builder. Every row's placeholder is replaced here,
                                // whether or not the row is selected.
                                if(dataid==GetQueryParam(context,GridName,"selectedrow"))
                                {
                                   str.Replace("bgColor" + data.Id, string.Format("style='background-color:{0};'", configuration.SelectedRowBgColor));
                                }
                               else
                                {
                                   str.Replace("bgColor" + data.Id, "");
                                }
                                string selectUrl=url;
                                // Selecting a row clears any pending deletion or edit.
                                selectUrl = selectUrl.SetUrlParameter("selectedrow", dataid,GridName);

                                selectUrl = selectUrl.RemoveUrlParameter("deleteid",GridName);

                                selectUrl =  selectUrl.RemoveUrlParameter("edit",GridName);
                                cellHtml = string.Format("<a href='{2}' class='{1}Select' id='{1}SelectButton'>{0}</a>",
                            "Zaznacz", GridName, HttpUtility.HtmlAttributeEncode(selectUrl));
                            }
                        }
                   }
                    else
                    {
                        // Data cells use the display HTML unless the grid is in edit mode and the
                        // column is editable.
                        if (context.HttpContext.Request.QueryString[GridName + "edit"] == null || column.Editable == false)
                        {
                            cellHtml = column.GetHtml(Impromptu.InvokeGet(data, column.DataField)); 
                        }
                        else
                        {
                            if (Convert.ToString(data.Id) == GetQueryParam(context, GridName, "edit"))
                            {
                                // The column receives the grid configuration before Editor is
                                // called.
                                column.Configuration = configuration;
                                // When the column has a DataSource, it goes to the Editor overload
                                // that takes one.
                                if(column.DataSource != null)
                                {
                                    cellHtml =column.Editor(column.DataField, Impromptu.InvokeGet(data, column.DataField),
                                        typeName, column.DataSource);
                                }
                                else
                                {
                                    cellHtml = column.Editor(column.DataField, Impromptu.InvokeGet(data, column.DataField), typeName);
                                }

                            }
                            else
                            {
                                cellHtml = column.GetHtml(Impromptu.InvokeGet(data, column.DataField));
                            }
                        }
                    }
                    // A null result writes nothing, leaving the cell empty.
                    if (cellHtml != null)
                    {
                        str.Append(Convert.ToString(cellHtml));
                    }
                    
                    str.Append("</td>");
                }
                str.Append("</tr>");
            }
            str.AppendLine("</tbody>");
            str.AppendLine("</table>");
             if (IsEditMode(GridName, context))
                {
                    str.AppendLine("</form>");
                }
            // Initialises the jQuery datepicker on every element whose datepickergr attribute is
            // "dt". JQueryDatePickerOptions is inserted as written between the braces of the
            // options object.
            if (configuration.RegisterJQueryDatePicker == true)
            {
                string datescript = "<script type='text/javascript'> $('*[datepickergr=\"dt\"]').datepicker({" + configuration.JQueryDatePickerOptions + "}) </script>";
                str.AppendLine(datescript);
            }
            str.AppendLine(@"<div class='pagination pagination-small pagination-centered'>");
            str.AppendLine(@"<ul>");
            // Example: 25 rows with PageSize 10 gives Math.Ceiling(2.5) = 3 page links.
            int pages = (int)Math.Ceiling((double)count / configuration.PageSize);
            // With one page or none, the pagination div and an empty list are still written, but
            // no links.
            if (pages > 1)
            {
                for(int i = 0; i < pages;i++)
                {
                    string aclass = "";
                    string pageUrl = "";

                    // Marks the link for the current page as active; currpage is 1-based and i is
                    // 0-based.
                    if (i == (currpage-1)) aclass = "class='active'";


                    pageUrl = UrlExtensions.SetUrlParameter(url,"page",(i+1).ToString(),GridName);
                    // Each page link carries the current sort and sorttype, so the order stays the
                    // same while paging.
                    pageUrl = UrlExtensions.SetUrlParameter(pageUrl, "sort", GetQueryParam(context, GridName, "sort"),GridName);
                    pageUrl = UrlExtensions.SetUrlParameter(pageUrl, "sorttype", GetQueryParam(context, GridName, "sorttype"),GridName);
                    str.AppendLine(
                         string.Format(@"<li " + aclass + "><a href='{0}'>{1}</a></li>", HttpUtility.HtmlAttributeEncode(pageUrl),(i+1))
                    );
                }

            }
            

            str.AppendLine(@"</ul>");
            str.AppendLine(@"</div>");
            return new MvcHtmlString(str.ToString());
        }

        /// <summary>
        /// Returns a query-string suffix for the update form. Example: GridName "g", p "page",
        /// pageParam "2" gives "?gpage=2"; a null or empty pageParam gives "".
        /// </summary>
        private static string GetParamIfNotEmpty(string GridName, string p, string pageParam)
        {
            if(string.IsNullOrEmpty(pageParam))
            {
                return "";
            }
            else
            {
                return "?" + GridName + p + "="+pageParam;
            }
        }

        /// <summary>
        /// The grid is in edit mode whenever the edit parameter exists, whatever its value.
        /// </summary>
        private static bool IsEditMode(string GridName, RequestContext context)
        {
          
            return context.HttpContext.Request.QueryString[GridName + "edit"] != null;
        }

        /// <summary>
        /// Grid parameters are the grid name followed by the parameter name, e.g. "orderssort" for
        /// grid "orders". Several grids can therefore share one page's query string.
        /// </summary>
        private static string GetQueryParam(RequestContext context, string gridname, string name)
        {
            return context.HttpContext.Request.QueryString[gridname + name]; 

        }

        /// <summary>
        /// Always uses the http scheme and drops the query string, keeping only host, port and
        /// path.
        /// </summary>
        private static string GetCurrentUrl(RequestContext context)
        {
            return "http://" + context.HttpContext.Request.Url.Authority + context.HttpContext.Request.Url.AbsolutePath;
        }
        
        /// <summary>
        /// Joins name and param with no separator, the same way GetQueryParam builds its keys.
        /// </summary>
        public static string ParamGenerator(string name, string param)
        {
            return name + param;
        }


    }
}
