/*
 * GeneralItem turns one resource into grid cell text. Column 1 is its AvailableFrom and column 2
 * its AvailableTo, each formatted with ToString, and every other column is an empty string.
 */
using sControl = Velvario.HPV_Solo.Sources.Controls;
using mpp = Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
    public class GeneralItem : sControl.GridItem
    {
        private readonly mpp.Resource mResource;
        public GeneralItem(mpp.Resource mResource)
        {
            this.mResource = mResource;
        }

        public override string this[int index]
        {
            get
            {
                string s = string.Empty;

                // With a null resource every column returns an empty string instead of throwing.
                if(mResource != null)
                {
                    switch (index)
                    {
                        case 0:
                            s = "";
                            break;
                        case 1:
                            s = mResource.AvailableFrom.ToString();
                            break;
                        case 2:
                            s = mResource.AvailableTo.ToString();
                            break;
                        case 3:
                            s = "";    //Exchange!
                            break;
                        default:
                            s = "";
                            break;
                    }
                }

                return s;
            }
        }
    }
}
