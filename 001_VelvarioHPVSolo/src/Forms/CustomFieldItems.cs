/*
 * CustomFieldItems is a read-only grid row built from an integer ID and three strings. Its indexer
 * returns the title for column 1, the value for column 2 and an empty string for any other column.
 * CustomFieldItemComparer orders such rows by ascending ID when passed to GridItems.Sort.
 * CustomFieldTab is an empty GridItems subclass for these rows.
 */
using System.Collections.Generic;

using sControl = Velvario.HPV_Solo.Sources.Controls;

namespace Velvario.HPV_Solo.Forms
{
    public class CustomFieldItemComparer : IComparer<sControl.GridItem>
    {
        /// <summary>
        /// Example: IDs 3 and 7 give -1, 7 and 3 give 1, and equal IDs give 0.
        /// </summary>
        public int Compare(sControl.GridItem mX, sControl.GridItem mY)
        {
            CustomFieldItems x = mX as CustomFieldItems;
            CustomFieldItems y = mY as CustomFieldItems;

            // If either row is not a CustomFieldItems, the pair counts as equal, so its order after
            // sorting is undefined.
            if(x != null && y != null)
            {
                if (x.ID < y.ID) return -1;
                if (x.ID == y.ID) return 0;
                if (x.ID > y.ID) return 1;
            }

            return 0;
        }
    }

    public class CustomFieldItems : sControl.GridItem
    {
        private readonly int mID;

        public int ID
        {
            get { return mID; }
        }

        private readonly string mLeft;
        private readonly string mTitle;
        private readonly string mValue;

        public CustomFieldItems(int mID, string mLeft, string mTitle, string mValue)
        {
            this.mID = mID;

            this.mLeft = mLeft;
            this.mTitle = mTitle;
            this.mValue = mValue;
        }

        /// <summary>
        /// Strings are returned as the constructor received them, so a null title or value comes
        /// back as null rather than empty.
        /// </summary>
        public override string this[int index]
        {
            get
            {
                string s = string.Empty;

                switch (index)
                {
                    case 0:
                        s = "";
                        break;
                    case 1:
                        s = mTitle;
                        break;
                    case 2:
                        s = mValue;
                        break;
                    default:
                        break;
                }

                return s;
            }
        }
    }

    public class CustomFieldTab : sControl.GridItems
    { }
}
