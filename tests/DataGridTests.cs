/*
 * Renders a DataGrid over three seeded people and checks the HTML it returns. Render fakes the
 * current HTTP request, so the query string drives sorting, paging, editing, deleting and row
 * selection, and the grid's links are built from that request's URL. Row and RowOrder then cut the
 * output apart at each row's opening tr tag. Each call to Render builds People and Columns afresh,
 * and most configurations switch the jQuery date picker off so that no script appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using MVCGridGridViewTest.Models;
using Xunit;

namespace MVCUI.Tests
{
    public class DataGridTests
    {
        /// <summary>
        /// Countries[1] is Germany with id 2 and Pets[1] is Dog with id 2, matching the seeded rows
        /// and the expected options.
        /// </summary>
        private static readonly List<Country> Countries = new List<Country> { new Country("Poland", 1), new Country("Germany", 2) };
        private static readonly List<Pet> Pets = new List<Pet> { new Pet("Cat", 1), new Pet("Dog", 2) };

        /// <summary>
        /// The seed rows have ids 1 to 3. By name they sort Ben, Kristof, Tom, and Tom and Kristof
        /// share Germany, which sorts ahead of Poland.
        /// </summary>
        private static List<Person> People()
        {
            return new List<Person>
            {
                new Person(1, "Tom", Countries[1], 46, 2, "Dog", false, new DateTime(2020, 1, 2)),
                new Person(2, "Ben", Countries[0], 55, 1, "Cat", true, new DateTime(2010, 3, 4)),
                new Person(3, "Kristof", Countries[1], 5, 2, "Dog", false, new DateTime(1990, 5, 6)),
            };
        }

        /// <summary>
        /// There is one column of each kind, in the order the expected cells follow. Password reads
        /// Name but renders masked, and the three predefined columns add link cells after the data
        /// cells.
        /// </summary>
        private static DataGridColumns Columns()
        {
            var columns = new DataGridColumns();
            columns.AddColumn(new TextColumn("Name", "Name"));
            columns.AddColumn(new CustomColumn("Age", "Age", x => "age " + x));
            columns.AddColumn(new DropDownColumn("Country", "Country", Countries, "Name", "Id"));
            columns.AddColumn(new DropDownColumn2("Pet", "PetName", "PetId", Pets, "Name", "Id"));
            columns.AddColumn(new BoolColumn("Active", "Active"));
            columns.AddColumn(new DateColumn("Born", "BirthDate", x => ((DateTime)x).ToString("yyyy-MM-dd")));
            columns.AddColumn(new PasswordColumn("Password", "Name"));
            columns.AddColumn(new PredefinedColumn(PreDefinedColumnsTypes.Edit, "Edit"));
            columns.AddColumn(new PredefinedColumn(PreDefinedColumnsTypes.Delete, "Delete"));
            columns.AddColumn(new PredefinedColumn(PreDefinedColumnsTypes.Select, "Select"));
            return columns;
        }

        private static string Render(string query, GridConfiguration configuration = null)
        {
            // The query reaches the grid only through HttpContext.Current, so each render first
            // installs a fake request whose URL carries it; every expected href starts with this
            // URL.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/home?" + query, query), new HttpResponse(new StringWriter()));
            // The default setup posts edits to /home and turns the date picker off; tests that
            // pass their own configuration must turn it off themselves.
            configuration = configuration ?? new GridConfiguration(updateActionMethod: "/home") { RegisterJQueryDatePicker = false };
            return DataGrid.DataGridView(null, People().AsQueryable<dynamic>(), "grid", configuration, Columns()).ToString();
        }

        private static string Row(string html, int id)
        {
            // Cuts from a row's opening tag up to, but not including, its closing tr. A missing
            // row gives -1, and the second IndexOf then throws.
            int start = html.IndexOf("<tr id='" + id + "'");
            return html.Substring(start, html.IndexOf("</tr>", start) - start);
        }

        private static int[] RowOrder(string html)
        {
            // Lists the seeded ids in the order their rows appear and leaves out rows that were
            // not rendered, so a page holding only Tom yields {1}.
            return People().Select(p => new { p.Id, At = html.IndexOf("<tr id='" + p.Id + "'") }).Where(x => x.At >= 0).OrderBy(x => x.At).Select(x => x.Id).ToArray();
        }

        [Fact]
        public void ShowsEachColumnTypeAndTheHiddenId()
        {
            string row = Row(Render(""), 1);

            // Tom's cells give the name, the custom "age " prefix, Germany from the Country
            // object, Dog from PetName, the bool as False, the formatted date and the masked
            // password, all before the link cells.
            Assert.Equal("<tr id='1' ><td>Tom</td><td>age 46</td><td>Germany</td><td>Dog</td><td>False</td><td>2020-01-02</td><td>*****</td>",
                row.Substring(0, row.IndexOf("<td><a")));
            // Although no column names Id, the row ends with it in a hidden cell.
            Assert.EndsWith("<td style='display:none;'>1</td>", row);
        }

        [Fact]
        public void SortsDescendingAndAscendingAndHeadersOfferTheNextOrder()
        {
            string desc = Render("gridsort=Name&gridsorttype=desc");
            string asc = Render("gridsort=Country&gridsorttype=asc");

            // Name descending gives Tom, Kristof, Ben, which is 1, 3, 2.
            Assert.Equal(new[] { 1, 3, 2 }, RowOrder(desc));
            // The header offers the opposite of the current gridsorttype.
            Assert.Contains("<a href='http://localhost/home?gridsort=Name&amp;gridsorttype=asc'>Name</a>", desc);
            // Country ascending puts Germany's Tom and Kristof, in seed order, before Poland's
            // Ben.
            Assert.Equal(new[] { 1, 3, 2 }, RowOrder(asc));
            // The sort is on Country, yet the Name header still flips to desc, since it follows
            // the current sort type.
            Assert.Contains("<a href='http://localhost/home?gridsort=Name&amp;gridsorttype=desc'>Name</a>", asc);
            // An unknown sort column leaves the seed order.
            Assert.Equal(new[] { 1, 2, 3 }, RowOrder(Render("gridsort=Nothing&gridsorttype=asc")));
        }

        [Fact]
        public void PagesAndThePagerKeepsTheSort()
        {
            var configuration = new GridConfiguration { PageSize = 2, RegisterJQueryDatePicker = false };

            string html = Render("gridsort=Name&gridsorttype=asc&gridpage=2", configuration);

            // With PageSize 2, sorting by name gives Ben, Kristof, Tom, so page 2 holds only Tom.
            Assert.Equal(new[] { 1 }, RowOrder(html));
            // Pager links keep gridsort and gridsorttype and change only gridpage; the current
            // page's item is marked active.
            Assert.Contains("<li ><a href='http://localhost/home?gridsort=Name&amp;gridsorttype=asc&amp;gridpage=1'>1</a></li>", html);
            Assert.Contains("<li class='active'><a href='http://localhost/home?gridsort=Name&amp;gridsorttype=asc&amp;gridpage=2'>2</a></li>", html);
        }

        [Fact]
        public void EditShowsEditorsForThatRowInAFormPostingToUpdateAction()
        {
            string html = Render("gridedit=1&gridpage=1");
            string row = Row(html, 1);

            // The whole grid sits inside the update form, whose action is /home plus the query
            // without gridedit.
            Assert.StartsWith("<form  id='gridUpdateForm' name='gridUpdateForm' action='/home?gridpage=1' method='POST'>", html);
            // Editor names prefix each property with Person. Text and select ids use underscores,
            // while checkbox, date and password ids keep the dots.
            Assert.Contains("<input  type='text' id='Person_Name' name='Person.Name' value='Tom'/>", row);
            // The Country editor posts the nested Country.Id, the second drop-down kind posts
            // PetId, and both preselect the row's value, 2.
            Assert.Contains("<select name='Person.Country.Id' id='Person_Country_Id'>", row);
            Assert.Contains("<option selected='selected' value='2'>Germany</option>", row);
            Assert.Contains("<select name='Person.PetId' id='Person_PetId' >", row);
            Assert.Contains("<option selected='selected' value='2'>Dog</option>", row);
            Assert.Contains("<input type='checkbox' name='Person.Active' id='Person.Active' value='True'  />", row);
            Assert.Contains("name='Person.BirthDate' id='Person.BirthDate' datepickergr='dt'", row);
            Assert.Contains("<input type='password' name='Person.Name' id='Person.Name'  value=''/>", row);
            // In edit mode the hidden Id column becomes a text input, so the id posts back with
            // the row.
            Assert.Contains("<input  type='text' id='Person_Id' name='Person.Id' value='1'/>", row);
            // Cancel returns to the page without gridedit, while saving submits the form by
            // script.
            Assert.Contains("<a href='http://localhost/home?gridpage=1' class='gridEdit' id='gridCancelButton'>Cancel</a>", row);
            Assert.Contains("document.gridUpdateForm.submit()", row);
            // Rows other than the edited one stay in display form.
            Assert.StartsWith("<tr id='2' ><td>Ben</td>", Row(html, 2));
            Assert.EndsWith("</form>", html.Substring(0, html.IndexOf("<div")).Trim());
        }

        [Fact]
        public void DropDownEditorsSelectByTextAndShowTheEditFormatter()
        {
            // This Country has the same name and id but is a separate object built from a separate
            // string; the option is still selected.
            var loadedElsewhere = new Country(new string("Germany".ToCharArray()), 2);

            Assert.Contains("<option selected='selected' value='2'>Germany</option>",
                Convert.ToString(new DropDownColumn("Country", "Country", Countries, "Name", "Id").Editor("Country", loadedElsewhere, "Person", Countries)));
            // An editFormat replaces the whole editor, so the output is just the formatter's
            // result for the Country object.
            Assert.Equal("<b>Germany</b>", Convert.ToString(new DropDownColumn("Country", "Country", Countries, "Name", "Id", editFormat: x => "<b>" + ((Country)x).Name + "</b>").Editor("Country", loadedElsewhere, "Person", Countries)));
            // DropDownColumn2's formatter receives the PetName text instead of an object.
            Assert.Equal("<b>Dog</b>", Convert.ToString(new DropDownColumn2("Pet", "PetName", "PetId", Pets, "Name", "Id", editFormat: x => "<b>" + x + "</b>").Editor("PetName", "Dog", "Person", Pets)));
        }

        [Fact]
        public void DeleteAsksToConfirmWithAFormPostingDeleteid()
        {
            // Without griddeleteid, the Delete link adds it for this row.
            Assert.Contains("<a href='http://localhost/home?griddeleteid=1' class='gridDelete' id='gridDeleteButton'>Delete</a>", Row(Render(""), 1));

            string toPage = Row(Render("griddeleteid=1"), 1);
            string toAction = Row(Render("griddeleteid=1", new GridConfiguration("/home/Remove") { RegisterJQueryDatePicker = false }), 1);

            Assert.Contains("<a href='javascript:  document.gridDeleteForm.submit()' class='gridDelete' id='gridDeleteButton'>Confirm</a>", toPage);
            // Under the default configuration the delete form posts back to the current URL; the
            // configuration's first constructor argument sends it elsewhere, as toAction shows.
            Assert.Contains("action='http://localhost/home?griddeleteid=1' method='post'>", toPage);
            // The id travels in a field named deleteid.
            Assert.Contains("<input type='text' name='deleteid' id='deleteid' value='1' />", toPage);
            // Cancel drops griddeleteid and leaves the bare query mark.
            Assert.Contains("<a href='http://localhost/home?' class='gridCancel' id='gridCancelButton'>Cancel</a>", toPage);
            Assert.Contains("action='/home/Remove' method='post'>", toAction);
        }

        [Fact]
        public void SelectedRowTakesTheSelectedColour()
        {
            string html = Render("gridselectedrow=2", new GridConfiguration { SelectedRowBgColor = "#abcdef", RegisterJQueryDatePicker = false });

            // Only the row whose id equals gridselectedrow gets the configured background.
            Assert.StartsWith("<tr id='2' style='background-color:#abcdef;'>", Row(html, 2));
            Assert.StartsWith("<tr id='1' >", Row(html, 1));
        }

        [Fact]
        public void DatePickerScriptOnlyWhenRegistered()
        {
            // RegisterJQueryDatePicker keeps its default here, and the script binds datepicker to
            // elements marked datepickergr=dt with the given options.
            string on = Render("", new GridConfiguration { JQueryDatePickerOptions = "dateFormat: 'yy-mm-dd'" });

            Assert.Contains("<script type='text/javascript'> $('*[datepickergr=\"dt\"]').datepicker({dateFormat: 'yy-mm-dd'}) </script>", on);
            // Render's configuration turns it off, and then no script tag appears at all.
            Assert.DoesNotContain("<script", Render(""));
        }
    }
}
