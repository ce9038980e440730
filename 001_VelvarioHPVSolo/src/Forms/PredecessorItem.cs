/*
 * Adapts one MPPRelation to a grid row, mapping each column index to a property of the relation or
 * of its related task. Values are read from the relation on every call to the indexer, so the row
 * shows the relation's current state.
 */
using MPPRelation = Velvario.HPV7.Mpp.MPPRelation;

namespace Velvario.HPV_Solo.Forms
{
    public class PredecessorItem : Sources.Controls.GridItem
    {
        private readonly MPPRelation mRelation;

        public PredecessorItem(MPPRelation mRelation)
        {
            this.mRelation = mRelation;
        }

        /// <summary>
        /// Column 0 is blank, 1 is the related task's ID, 2 its name, 3 the long type string
        /// followed by the short one in parentheses, and 4 the duration. Any other index returns
        /// empty. For instance, a long type "Finish-to-Start" with short type "FS" shows as
        /// "Finish-to-Start (FS)".
        /// </summary>
        public override string this[int index]
        {
            get
            {
                string item;
                switch (index)
                {
                    case 0:
                        item = "";
                        break;
                    case 1:
                        item = mRelation.RelTask.ID.ToString();
                        break;
                    case 2:
                        item = mRelation.RelTask.Name;
                        break;
                    case 3:
                        item = string.Format("{0} ({1})", mRelation.LongTypeString, mRelation.TypeString);
                        break;
                    case 4:
                        item = mRelation.Duration.ToString();
                        break;
                    default:
                        item = "";
                        break;
                }
                return item;
            }
        }
    }
}
