/*
 * Person holds one grid row: a person with a Country object, a pet given both as an id and a name,
 * an active flag and a birth date. The parameterless constructor serves object initializers, and
 * the other one sets all eight properties.
 */
using System;

namespace MVCGridGridViewTest.Models
{
    public class Person
    {
        public Person()
        {
        }

        public Person(int id, string name, Country country, int age, int petId, string petName, bool active, DateTime birthDate)
        {
            Id = id;
            Name = name;
            Country = country;
            Age = age;
            PetId = petId;
            PetName = petName;
            Active = active;
            BirthDate = birthDate;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public Country Country { get; set; }
        public int Age { get; set; }
        public int PetId { get; set; }
        public string PetName { get; set; }
        public bool Active { get; set; }
        public DateTime BirthDate { get; set; }
    }
}
