/*
 * Keeps static state shared by every Setting form instance: two long keys, two image lists and a
 * file name.
 */
using Customization.Web.Models;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Customization.Web
{
    public partial class Setting : Form
    {
        public static long logoMainPK = 0;
        public static long ruleImagePK = 0;
        public static List<ImagesProperty> ImagesPropertyPublic1 = new List<ImagesProperty>();
        public static List<ImagesProperty> ImagesPropertyRules = new List<ImagesProperty>();
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public static string logoMainFileName = string.Empty;

    }
}
