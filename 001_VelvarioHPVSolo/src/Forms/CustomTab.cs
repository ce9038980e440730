/*
 * A GridItems collection subclass that adds no behavior beyond its base.
 */
namespace Velvario.HPV_Solo.Forms
{
    public class CustomTab : Sources.Controls.GridItems
    {
        public CustomTab()
        {
        }
    }
}
