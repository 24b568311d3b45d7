/*
 * Sets up a NameList over the contactsAddress table with the name, address and tel columns,
 * filtered to one contact.
 */
namespace Dossiers.Contacts
{
    /// <summary>The other addresses of one contact.</summary>
    public class AddressDefine : Dossiers.NameList
    {
        /// <summary>
        /// The key is appended to the filter text, so 42 gives "contactPK = 42".
        /// </summary>
        public AddressDefine(long contactPK)
            : base("contactsAddress", "Addresses", true, "contactPK = " + contactPK, "name", "address", "tel")
        {
        }
    }
}
