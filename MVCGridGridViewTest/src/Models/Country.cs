using System;

namespace MVCGridGridViewTest.Models
{
    /// <summary>
    /// Countries order by name, so the grid can sort by its Country column.
    /// </summary>
    public class Country : IComparable
    {
        public Country()
        {
        }

        public Country(string name, int id)
        {
            Name = name;
            Id = id;
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            return string.Compare(Name, ((Country)obj).Name, StringComparison.Ordinal);
        }
    }
}
