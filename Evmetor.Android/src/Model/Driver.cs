/*
 * Maps one driver's login and profile details to a SQLite table named DriverContext, which
 * DriverRepository reads and rewrites.
 */
using SQLite;

namespace Evmetor.Android.Model
{
    [Table("DriverContext")]
    class Driver
    {
        /// <summary>
        /// Id has no AutoIncrement, so the value set on the object is the key that is stored and
        /// that UpdateAsync matches.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }
        [NotNull]
        public int BaseId { get; set; }
        [MaxLength(250), NotNull]
        public string Token { get; set; }
        [MaxLength(250)]
        public string UserName { get; set; }
        [MaxLength(250)]
        public string Password { get; set; }
        [MaxLength(250)]
        public string Email { get; set; }
        [MaxLength(250)]
        public string FirstName { get; set; }
        [MaxLength(250)]
        public string LastName { get; set; }
        [MaxLength(250)]
        public string FullName { get; set; }
        /// <summary>
        /// The column name follows the property name as written, lower-case first letter included.
        /// </summary>
        [NotNull]
        public bool shouldSavePassword { get; set; }
    }
}
