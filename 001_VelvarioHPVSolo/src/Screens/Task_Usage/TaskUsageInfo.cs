/*
 * Holds the drawing state for one row of the task usage view: outline level, collapse and
 * visibility flags, a parent link, the usage object or resource assignment, and the row's day
 * cells. Setting YOffset moves every day cell to the new Y while keeping its X, and setting
 * isResource swaps the font for an italic or a regular one of the same name and size.
 */
using System.Drawing;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
	/// <summary>
	/// Summary description for TaskUsageInfo.
	/// </summary>
	public class TaskUsageInfo
	{
		private bool _isResource;
		private Font _font;
		private int _YOffset;
		
		public int OutlineLevel;
		public bool Collapsed;
		public object objUsage;
		public Velvario.HPV7.Mpp.ResourceAssignment ResAssign;
		public int YCoordinateLastTimeDrawing = -1;
		public int levelCollapsed;
		public bool isVisible;
		public TaskUsageInfo Parent;
		public Screens.Task_Usage.TaskUsageDaysCollection Days;

		public TaskUsageInfo()
		{
            _YOffset = 0;
			objUsage = null;
			Parent = null;
			_isResource = false;
			Days = new TaskUsageDaysCollection();
			isVisible = true;
			// Arial 8 pt regular; isResource restyles it.
			_font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point);
		}

		public int YOffset
		{
			get {return _YOffset;}
			set { 
				_YOffset = value; 
				for(int i=0; i<Days.Count; i++) {
					TaskUsageDayInfo tudi = Days.GetByIndex(i);
					tudi.location = new Point(tudi.location.X, _YOffset);
				}
			}
        }
	
		public Font font {
			get {return _font;}
			set {_font = value;}
		}
		
		public bool isResource {
			get {
				return _isResource;
			}
			set {
				_isResource = value;
				if (_isResource) {
					_font = new Font(_font.Name, _font.Size, FontStyle.Italic, GraphicsUnit.Point);
				}
				else {
					_font = new Font(_font.Name, _font.Size, FontStyle.Regular, GraphicsUnit.Point);
				}
			}
		}
	}
}
