/*
 * Pet pairs a display name with an id, used as pet drop-down choices.
 */
namespace MVCGridGridViewTest.Models
{
    public class Pet
    {
        public Pet(string name, int id)
        {
            Name = name;
            Id = id;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
