/*
 * A read-only grid row that holds an integer ID and three strings and hands two of the strings to
 * the grid by column index, while the ID is kept only for ordering rows.
 */
namespace Velvario.HPV_Solo.Forms
{
    public class CustomItem : Sources.Controls.GridItem
    {
        private readonly int mID;
        
        public int ID
        {
            get { return mID; }
        }

        private readonly string mLeft;
        private readonly string mTitle;
        private readonly string mValue;

        /// <summary>
        /// Stores the values as given, with no null checks; the ID cannot change afterwards, so a
        /// sort by ID stays stable for the row's lifetime.
        /// </summary>
        public CustomItem(int mID, string mLeft, string mTitle, string mValue)
        {
            this.mID = mID;
            this.mLeft = mLeft;
            this.mTitle = mTitle;
            this.mValue = mValue;
        }
        
        /// <summary>
        /// Column 0 is always blank, 1 is the title and 2 the value; any other index misses every
        /// case and returns the empty string set before the switch.
        /// </summary>
        public override string this[int index]
        {
            get
            {
                var item = string.Empty;
                switch (index)
                {
                    case 0:
                        item = "";
                        break;
                    case 1:
                        item = mTitle;
                        break;
                    case 2:
                        item = mValue;
                        break;
                }
                return item;
            }
        }
    }
}
