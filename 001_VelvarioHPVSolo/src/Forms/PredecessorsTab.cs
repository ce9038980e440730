namespace Velvario.HPV_Solo.Forms
{
    /// <summary>
    /// The item collection for the predecessors tab. It adds nothing to GridItems.
    /// </summary>
    public class PredecessorsTab : Sources.Controls.GridItems
    {
        public PredecessorsTab()
        {
        }
    }
}
