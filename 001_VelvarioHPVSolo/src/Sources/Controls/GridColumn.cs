/*
 * Pairs a grid column's width with its title text; both fields stay publicly writable.
 */
namespace Velvario.HPV_Solo.Sources.Controls
{
    public class GridColumn
    {
        public int Width;
        public string Title;

        public GridColumn(int mWidth, string mTitle)
        {
            this.Width = mWidth;
            this.Title = mTitle;
        }
    }
}
