/*
 * CostItem turns one resource's cost figures into grid cell text by column index. Column 2 is the
 * standard rate, column 3 the overtime rate, and columns 0, 1, 4 and any other index give an empty
 * string. CostATab through CostETab add nothing to GridItems and only give separate types for
 * their item collections.
 */
using sControl = Velvario.HPV_Solo.Sources.Controls;
using mpp = Velvario.HPV7.Mpp;


namespace Velvario.HPV_Solo.Forms
{
    public class CostItem : sControl.GridItem
    {
        private readonly mpp.Resource mResource;
        public CostItem(mpp.Resource mResource)
        {
            this.mResource = mResource;
        }

        /// <summary>
        /// Reads mResource on every call, so the text reflects the resource's current rates. A null
        /// resource makes indexes 2 and 3 throw.
        /// </summary>
        public override string this[int index]
        {
            get
            {
                string s = string.Empty;

                switch(index)
                {
                    case 1:
                        s = "";   //cost a
                        break;
                    case 2:
                        s = mResource.StandardRate.ToString();
                        break;
                    case 3:
                        s = mResource.OvertimeRate.ToString();
                        break;
                    case 4:
                        s = "";  //ac
                        break;
                    case 0:
                    default:
                        s = "";
                        break;
                }

                return s;
            }
        }
    }

    public class CostATab : sControl.GridItems
    { }

    public class CostBTab : sControl.GridItems
    { }

    public class CostCTab : sControl.GridItems
    { }

    public class CostDTab : sControl.GridItems
    { }

    public class CostETab : sControl.GridItems
    { }
}
