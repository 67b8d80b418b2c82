/*
 * Values shared by the license manager's programs.
 */
using System.Collections.Generic;

namespace ZenriLio
{
    public static class Constants
    {
        /// <summary>
        /// Products whose licences carry page-pack features although their pages are not counted,
        /// so the License Manager shows no usage panel for them.
        /// </summary>
        public static readonly HashSet<string> ExcludedProductsFromPageCounting = new HashSet<string>
        {
            "OCR SDK Evaluation",
        };
    }
}
