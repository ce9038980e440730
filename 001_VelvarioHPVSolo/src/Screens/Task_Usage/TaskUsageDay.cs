using System;
using System.Drawing;
using System.Windows.Forms;

using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
	/// <summary>
	/// One per-day work cell of a usage row, stored in a Days map by key. Changes go up to the
	/// parent rows through UpdateParent and the xPixel setter.
	/// </summary>
	public class TaskUsageDay
	{
		string _key = "";

		private double _work;
		private string _text = "";
		
		private Point _location = new Point(0, 0);
		private Size _size;
		private int _xPixel;
		
		private TaskUsageInfo parent;
		private TaskUsageInfo owner;

		private string Name = "TaskUsageDay";
		
		//constructors
		//=============================
		public TaskUsageDay()
		{
			key = "";
			work = 0;
			location = new Point(0, 0);
			size = new Size(0, 0);
		}
		//----
		//=============================
		public TaskUsageDay(TaskUsageInfo TUParent, TaskUsageInfo TUOwner) : this()
		{
			parent = TUParent;
			owner = TUParent;
		}//TaskUsageDay
		//----
		//=============================
		public TaskUsageDay(string mKey, TaskUsageInfo TUParent, TaskUsageInfo TUOwner, double mWork, Point mLocation, Size mSize, int mXPixel) : this(TUParent, TUOwner)
		{
			key = mKey;
			work = mWork;
			location = mLocation;  //location will be the precise drawing point
			size = mSize;
			xPixel = mXPixel;
		} //TaskUsageDay....
		//----


		//this works as is
		//=============================
		public double work
		{
			get {return _work; }
			// Setting work also rebuilds the shown text. Zero shows as empty, whole hours show as
			// "8 h", fractions show as "7.50 h". Text set directly is replaced on the next work
			// change.
			set {
				_work = value; 
				if (_work == 0) { _text = ""; return; } 
				//there's a remainder
				if (_work - (int)_work > 0) _text = _work.ToString("0.00 h"); 
				else
					//no remainder
					_text = _work.ToString("0 h");
			}
		}//work
		//----
		//=============================
		public void UpdateParent(TaskUsageInfo p, double mValue) //where mValue is the CHANGE to the work TPermission.PValue[i] (can be negative)
		{
			try 
			{
				// Adds mValue to the cell with the same key on p, making the cell if it is
				// missing, then repeats for each ancestor, so every level holds the sum of its
				// children's changes.
				if (p != null) //that is, a PERMISSION 
				{
					if (!p.Days.ContainsKey(_key)) 
					{
						// A new cell in the parent keeps this cell's X and size, but takes the
						// parent's own Y offset.
						p.Days.Add(_key, new TaskUsageDay(_key, p.Parent, p, mValue, new Point(_location.X, p.YOffset), _size, _xPixel));
					}
					else p.Days[_key].work += mValue;

					//if p's  parent (that is, an ASSIGNMENT) is not null
					if (p.Parent != null)      //...then update it   
					{
						UpdateParent(p.Parent, mValue);           //you can assume Parent is an ASSIGNMENT here
					}
				}
			} catch (Exception GenExc) {ErrorHandler.ShowError(Name, "UpdateParent", GenExc);}
		}//UpdateParent
		//----
		
		//return the data that needs to be shown
		//=============================
		public string text
		{
			set {_text = value; } 
			get {return _text;}
		}//
		//----
		//=============================
		public string key
		{
			set {_key = value; }
			get {return _key;}
		}//gets and sets key
		//----
		//=============================
		public Point location
		{
			set {_location = value;}
			get	{return _location;}
		}//location
		//////////////////////////////////////////////////////////////////////////////----
		//=============================
		public Size size
		{
			set {_size = value;}
			get	{return _size;}
		}//size
		//----
		//=============================
		public int xPixel
		{
			set 
			{
				_xPixel = value; 

				// Setting xPixel makes sure the parent has a cell with the same key, with zero
				// work if it is new. Because it sets the parent cell's xPixel in turn, the change
				// goes up through every ancestor.
				if (parent!=null ) //if I have a Parent, make sure it knows about the xPixel 
				{
					if (!parent.Days.ContainsKey(_key)) 
					{
						parent.Days.Add(_key, new TaskUsageDay(_key, parent.Parent, parent, 0, new Point(_location.X, parent.YOffset), _size, _xPixel));
					}
					parent.Days[_key].xPixel = _xPixel; 
				}	
			}//set 
			get {return _xPixel;}
		}//xPixel
		//----
	}//TaskUsageDay
}
