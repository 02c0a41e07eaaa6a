/*
 * Holds a first and last name that ToString joins with one space.
 */
namespace ApplicationCommon.Models {
    public class DiscipleInfo {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public override string ToString() {
            return FirstName + " " + LastName;
        }
    }
}
