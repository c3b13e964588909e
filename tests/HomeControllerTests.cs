/*
 * Calls homeController actions directly and inspects their results. Index takes a posted
 * ModelWrapper and a delete id and answers with a view whose model holds people, countries and
 * pets. Create's form post leads back to Index.
 */
using System.Linq;
using System.Web.Mvc;
using MVCGridGridViewTest.Controllers;
using MVCGridGridViewTest.Models;
using Xunit;

namespace MVCUI.Tests
{
    public class HomeControllerTests
    {
        private static ModelWrapper Index(ModelWrapper posted, string deleteid)
        {
            // The casts expect a ViewResult carrying a ModelWrapper.
            return (ModelWrapper)((ViewResult)new homeController().Index(posted, deleteid)).Model;
        }

        [Fact]
        public void IndexWithNothingPostedListsTheSeededPeople()
        {
            var model = Index(new ModelWrapper(), null);

            // An empty wrapper and a null id change nothing, so all eight seeded people remain.
            Assert.Equal(8, model.personList.Count);
            Assert.Equal(7, model.Countries.Count);
            Assert.Equal(new[] { "Cat", "Dog" }, model.Pets.Select(p => p.Name));
        }

        [Fact]
        public void PostedEditReplacesTheRowWithSeededCountryAndPetNames()
        {
            var posted = new Person { Id = 1, Name = "Tommy", Country = new Country { Id = 3 }, PetId = 1, Active = true };

            var model = Index(new ModelWrapper { Person = posted }, null);

            var row = model.personList[0];
            Assert.Equal("Tommy", row.Name);
            // Only the Country Id is posted, and the row gets the seeded Country instance with Id
            // 3, the third in the list.
            Assert.Same(model.Countries[2], row.Country);
            // PetName is filled from the posted PetId 1.
            Assert.Equal("Cat", row.PetName);
            Assert.True(row.Active);
        }

        [Fact]
        public void PostedDeleteidRemovesThatPerson()
        {
            // The delete id arrives as text and removes the person with that id.
            var model = Index(new ModelWrapper(), "2");

            Assert.Equal(7, model.personList.Count);
            Assert.DoesNotContain(model.personList, p => p.Id == 2);
        }

        [Fact]
        public void PostedScaffoldActionRedirectsToIndex()
        {
            var result = (RedirectToRouteResult)new homeController().Create(new FormCollection());

            Assert.Equal("Index", result.RouteValues["action"]);
        }
    }
}
