/*
 * Adapts one resource assignment to a grid row, reading the assignment's values each time a column
 * is asked for. When the assignment has no Resource, every column is blank.
 */
using MPPResourceAssignment = Velvario.HPV7.Mpp.ResourceAssignment;

namespace Velvario.HPV_Solo.Forms
{ 
    public class ResourceItem : Sources.Controls.GridItem
    {
        private readonly MPPResourceAssignment mAssignment;

        public ResourceItem(MPPResourceAssignment mAssignment)
        {
            this.mAssignment = mAssignment;
        }
        
        /// <summary>
        /// Columns 0 and 2 are blank, 1 is the resource name, 3 the units and 4 the cost, each
        /// formatted with ToString. Indexes outside 0 to 4 return the empty string.
        /// </summary>
        public override string this[int index]
        {
            get
            {
                var item = string.Empty;
                // Without a Resource the switch is skipped entirely, so even the name column stays
                // empty.
                if (mAssignment.Resource != null)
                {
                    switch (index)
                    {
                        case 0:
                            item = "";
                            break;
                        case 1:
                            item = mAssignment.ResourceName;
                            break;
                        case 2:
                            item = "";
                            break;
                        case 3:
                            item = mAssignment.Units.ToString();
                            break;
                        case 4:
                            item = mAssignment.Cost.ToString();
                            break;
                    }
                }
                return item;
            }
        }
    }
}
