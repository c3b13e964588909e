/*
 * Index builds a fixed in-memory list of countries, pets and people on every request, then applies
 * an edited person from the bound ModelWrapper. It also removes the person whose id matches
 * deleteid, then renders the wrapper. Nothing is stored between requests, so an edit or delete
 * shows only in that one response. The other actions render their default views or redirect back
 * to Index.
 */
using MVCGridGridViewTest.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace MVCGridGridViewTest.Controllers
{
    /// <summary>
    /// Used both as the view model Index renders and as the model bound from the request, where
    /// Person carries one edited row.
    /// </summary>
    public class ModelWrapper
    {
    

        private List<Person> _personList;
        public List<Person> personList
        {
            get { return _personList; }
            set { _personList = value; }
        }

        private Person _person;

        public Person Person
        {
            get { return _person; }
            set { _person = value; }
        }

        private List<Country> _countries;

        public List<Country> Countries
        {
            get { return _countries; }
            set { _countries = value; }
        }

        private List<Pet> _pets;

        public List<Pet> Pets
        {
            get { return _pets; }
            set { _pets = value; }
        }
    }

    public class homeController : Controller
    {
        // GET: /home/

        public ActionResult Index(ModelWrapper model, string deleteid)
        {
            List<Country> countries = new List<Country>();
            countries.Add(new Country("Poland", 1));
            countries.Add(new Country("Germany", 2));
            countries.Add(new Country("Spain", 3));
            countries.Add(new Country("France", 4));
            countries.Add(new Country("Italy", 5));
            countries.Add(new Country("Norway", 6));
            countries.Add(new Country("Sweden", 7));


            List<Pet> pets = new List<Pet>();
            pets.Add(new Pet("Cat", 1));
            pets.Add(new Pet("Dog", 2));

            List<Person> list = new List<Person>();
            // countries[1] is Germany with id 2. Birth dates are relative to DateTime.Now, so they
            // shift with every request.
            list.Add(new Person(1, "Tom", countries[1], 46, 2, "Dog", false, DateTime.Now.AddYears(-4)));
            list.Add(new Person(2, "Kristof", countries[1], 456, 2, "Dog", false, DateTime.Now.AddYears(-24)));
            list.Add(new Person(3, "Tymon", countries[1], 5, 2, "Dog", false, DateTime.Now.AddYears(-56)));
            list.Add(new Person(4, "Ben", countries[0], 55, 1, "Cat", true, DateTime.Now.AddYears(-11)));
            list.Add(new Person(5, "John", countries[1], 44, 2, "Dog", true, DateTime.Now.AddYears(-12)));
            list.Add(new Person(6, "Mat", countries[1], 56, 2, "Dog", false, DateTime.Now.AddYears(-41)));
            list.Add(new Person(7, "Stephen", countries[0], 55, 1, "Cat", true, DateTime.Now.AddYears(-34)));
            list.Add(new Person(8, "Rebeca", countries[1], 565, 1, "Cat", false, DateTime.Now.AddYears(-43)));

            var wrapper = new ModelWrapper();
            wrapper.Countries = countries;
            wrapper.Pets = pets;
            wrapper.personList = list;
          
            // Person is set only when the request carries an edited person. Otherwise the seeded
            // list is shown unchanged.
            if (model.Person != null) 
            {
                // An id not in the list gives index -1, and the assignment below then throws.
                var index = wrapper.personList.FindIndex(x => x.Id == model.Person.Id);
                // The posted object replaces the seeded one outright, so Country and PetName are
                // reset from the lookup lists below rather than taken from the form.
                wrapper.personList[index] = model.Person;
                // Only the posted country id is used. For example, id 3 finds index 2, and the
                // shared "Spain" instance is attached.
                var countryIndex = wrapper.Countries.FindIndex(x => x.Id == model.Person.Country.Id);
                wrapper.personList[index].Country = wrapper.Countries[countryIndex];
                // PetId 1 gives "Cat" and PetId 2 gives "Dog". Any other id makes Find return
                // null, and reading Name throws.
                wrapper.personList[index].PetName = wrapper.Pets.Find(x => x.Id == model.Person.PetId).Name;
            }

            wrapper.Countries = countries;

            // Ids are compared as strings, so deleteid "4" removes Ben. A null or unmatched
            // deleteid makes Find return null, and Remove then leaves the list unchanged.
            wrapper.personList.Remove(wrapper.personList.Find(c => c.Id.ToString() == deleteid));

            return View(wrapper);
        }

        // GET: /home/Details/5

        public ActionResult Details(int id)
        {
            // The id is ignored, and no model is passed to the view.
            return View();
        }

        // GET: /home/Create

        public ActionResult Create()
        {
            return View();
        }

        // POST: /home/Create

        [HttpPost]
        public ActionResult Create(FormCollection collection)
        {
            // If the redirect throws, the catch renders the default view instead.
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        // GET: /home/Edit/5

        public ActionResult Edit(int id)
        {
            return View();
        }

        // POST: /home/Edit/5

        [HttpPost]
        public ActionResult Edit(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        // GET: /home/Delete/5

        public ActionResult Delete(int id)
        {
            return View();
        }

        // POST: /home/Delete/5

        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
    }
}
