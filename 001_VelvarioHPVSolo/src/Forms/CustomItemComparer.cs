/*
 * Sorts grid rows by the ID of CustomItem rows, in ascending order.
 */
using Comparer = System.Collections.Generic.IComparer<Velvario.HPV_Solo.Sources.Controls.GridItem>;
using GridItem = Velvario.HPV_Solo.Sources.Controls.GridItem;

namespace Velvario.HPV_Solo.Forms
{
    public class CustomItemComparer : Comparer
    {
        /// <summary>
        /// If either argument is not a CustomItem, including null, the pair counts as equal (0), so
        /// such rows are left unordered relative to the others.
        /// </summary>
        public int Compare(GridItem mX, GridItem mY)
        {
            var ciX = (mX as CustomItem);
            var ciY = (mY as CustomItem);
            if (ciX != null && ciY != null)
            {
                if (ciX.ID < ciY.ID) { return -1; }
                if (ciX.ID == ciY.ID) { return 0; }
                if (ciX.ID > ciY.ID) { return 1; }
            }
            return 0;
        }
    }
}
