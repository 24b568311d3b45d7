using System.Collections.Generic;
using Public.DBManagement;

namespace Customization.Web.Models
{
    /// <summary>The alternative text of a gallery image picked for the site (imageGallery.altText of the web database).</summary>
    public class ImagesProperty
    {
        public long imagePK;
        public string altText = string.Empty;

        /// <summary>Writes the alternative text of each listed image; an item without its own image takes imagePK.</summary>
        public static void SaveImageProperty(List<ImagesProperty> list, string conStringWeb, long imagePK)
        {
            foreach (ImagesProperty p in list)
            {
                MainAction.Execute("update imageGallery set altText = @a where pk = @pk", conStringWeb, "@a", p.altText, "@pk", p.imagePK > 0 ? p.imagePK : imagePK);
            }
            list.Clear();
        }
    }
}
