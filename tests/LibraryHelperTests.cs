/*
 * Checks the URL string helpers used to build grid links, and the Bootstrap pop-up templates that
 * wire a grid's delete button to a hidden form.
 */
using MVCUIPlugins.Templates;
using Xunit;

namespace MVCUI.Tests
{
    public class LibraryHelperTests
    {
        [Fact]
        public void UrlParameterIsSetAndRemovedUnderThePrefixKeepingTheOthers()
        {
            // The prefix joins the name, so "page" under "grid" replaces gridpage's value 2 with 3
            // and leaves a=1 alone.
            string url = "http://localhost/home?a=1&gridpage=2".SetUrlParameter("page", "3", "grid");

            Assert.Equal("http://localhost/home?a=1&gridpage=3", url);
            // Removing drops only the prefixed parameter.
            Assert.Equal("http://localhost/home?a=1", url.RemoveUrlParameter("page", "grid"));
            // A null value for a parameter that is not present leaves the URL unchanged.
            Assert.Equal(url, url.SetUrlParameter("sort", null, "grid"));
        }

        [Fact]
        public void PopUpTemplatesPostTheGridsDeleteFormToTheAddress()
        {
            foreach (string html in new[]
            {
                DeleteTemplate.DeletePopUpBootstrapTemplate("people", "/home/Remove", "Close", "Delete"),
                EditTemplate.EditPopUpBootstrapTemplate("people", "/home/Remove", null, "Close", "Delete")
            })
            {
                // The edit template also yields the delete pop-up, its form and its click handler,
                // each named from the grid id "people".
                Assert.Contains("<div id='peopleDeletePopup' class='modal hide fade'>", html);
                Assert.Contains("<form name='peopleDeleteForm' id='peopleDeleteForm' style='display:none;' action='/home/Remove' method='post'>", html);
                Assert.Contains("$('#people tr #peopleDeleteButton').click(function () {", html);
            }
        }
    }
}
