using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Forms;

namespace Velvario.HPV_Solo.Screens.Calendar
{
	/// <summary>
	/// The tasks of the Calendar view: lays them out week by week as bars across the days they
	/// span, draws them, finds the task under the mouse, keeps the selected task and opens its
	/// information. Each week row is cut into 16 px slots: slot 0 is the day header, and each
	/// task takes the first slot free over its days. Tasks that do not fit are the overflow.
	/// Working days are those of the calendar chosen by SetCalendar, the project's at first.
	/// </summary>
	public class CalendarMPP
	{
		private const int SlotHeight = 16;
		private const int BarHeight = 14;

		private MPPFile mFile;
		/// <summary>
		/// The view the calendar screen shows; its task list is drawn.
		/// </summary>
		private ViewData mView;
		private MPXCalendar mCalendar;
		/// <summary>
		/// Slots of a week shown on screen, from the last week drawn there, so a click on a slot
		/// below them finds no task.
		/// </summary>
		private int mScreenSlots = int.MaxValue;

		/// <summary>
		/// The selected tasks: the one clicked, or none.
		/// </summary>
		public ArrayList selectedTask = new ArrayList();

		/// <summary>
		/// A task placed in a week: its slot and the days it covers, counted from the week's
		/// Sunday (Right excluded).
		/// </summary>
		private class Placement
		{
			public Task Task;
			public int Slot;
			public int Left;
			public int Right;
		}

		/// <summary>
		/// Made while the calendar screen is filled, when that screen is already the main window's
		/// upper view, or its lower view when the upper one is not a calendar.
		/// </summary>
		public CalendarMPP(MPPFile mFile)
		{
			this.mFile = mFile;
			mView = (Global.app.upperView is SCalendar ? Global.app.upperView : Global.app.lowerView).View;
			mCalendar = mFile.GetProjectCalendar();
		}

		/// <summary>
		/// Selects the task with this ID, or nothing when no task shown has it.
		/// </summary>
		public int SelectedID
		{
			set
			{
				selectedTask.Clear();
				foreach (Task task in Tasks)
				{
					if (task.ID == value)
					{
						selectedTask.Add(task);
						break;
					}
				}
			}
		}

		private ArrayList Tasks
		{
			get { return mView.AllTasks; }
		}

		/// <summary>
		/// The tasks of the week starting on the Sunday weekStart, each in the first slot free over
		/// the days it covers, ordered by start and then by ID. A milestone takes its day. Summary
		/// tasks are not shown.
		/// </summary>
		private ArrayList LayoutWeek(DateTime weekStart)
		{
			weekStart = weekStart.Date;
			DateTime weekEnd = weekStart.AddDays(7);
			ArrayList placements = new ArrayList();
			foreach (Task task in Tasks)
			{
				if (task.IsNull || task.Summary.Bool)
					continue;
				DateTime start = (DateTime)task.Start;
				DateTime finish = (DateTime)task.Finish;
				// A finish at midnight ends the day before.
				DateTime lastDay = (finish.TimeOfDay == TimeSpan.Zero && finish > start) ? finish.Date.AddDays(-1) : finish.Date;
				if (task.Milestone.Bool)
					lastDay = start.Date;
				if (start.Date >= weekEnd || lastDay < weekStart)
					continue;
				Placement p = new Placement();
				p.Task = task;
				p.Left = Math.Max(0, (start.Date - weekStart).Days);
				p.Right = Math.Min(7, (lastDay - weekStart).Days + 1);
				placements.Add(p);
			}
			placements.Sort(new PlacementComparer());

			ArrayList slotEnds = new ArrayList();
			foreach (Placement p in placements)
			{
				int slot = 0;
				while (slot < slotEnds.Count && (int)slotEnds[slot] > p.Left)
					slot++;
				if (slot == slotEnds.Count)
					slotEnds.Add(p.Right);
				else
					slotEnds[slot] = p.Right;
				p.Slot = slot;
			}
			return placements;
		}

		private class PlacementComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				Placement a = (Placement)x;
				Placement b = (Placement)y;
				int byStart = a.Left.CompareTo(b.Left);
				return byStart != 0 ? byStart : a.Task.ID.CompareTo(b.Task.ID);
			}
		}

		private static int SlotsIn(int RowHeight)
		{
			return Math.Max(0, (RowHeight - SlotHeight) / SlotHeight);
		}

		private static DateTime WeekStartOf(DateTime day)
		{
			return day.Date.AddDays(-(int)day.DayOfWeek);
		}

		/// <summary>
		/// Draws the tasks of the week starting on date into the week row whose top left corner is
		/// start. On screen the selected task is highlighted and a day with tasks that do not fit
		/// gets a small arrow in its bottom right corner.
		/// </summary>
		public void DrawWeekTasks(Graphics g, DateTime date, int RowHeight, int ColumnWidth, Point start, bool printing)
		{
			int slots = SlotsIn(RowHeight);
			if (!printing)
				mScreenSlots = slots;
			bool[] dayOverflows = new bool[7];

			using (Font font = new Font("Arial", 8))
			using (StringFormat format = new StringFormat())
			using (Brush barBrush = new SolidBrush(Color.FromArgb(153, 204, 255)))
			{
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				format.Trimming = StringTrimming.EllipsisCharacter;

				foreach (Placement p in LayoutWeek(date))
				{
					if (p.Slot >= slots)
					{
						for (int day = p.Left; day < p.Right; day++)
							dayOverflows[day] = true;
						continue;
					}
					int x = start.X + p.Left * ColumnWidth + 2;
					int width = (p.Right - p.Left) * ColumnWidth - 5;
					int y = start.Y + (p.Slot + 1) * SlotHeight;
					bool selected = !printing && selectedTask.Contains(p.Task);
					Brush textBrush = selected ? Brushes.White : Brushes.Black;

					if (p.Task.Milestone.Bool)
					{
						Point[] diamond = { new Point(x + 6, y), new Point(x + 12, y + BarHeight / 2), new Point(x + 6, y + BarHeight), new Point(x, y + BarHeight / 2) };
						g.FillPolygon(Brushes.Black, diamond);
						RectangleF text = new RectangleF(x + 14, y, width - 14, BarHeight);
						if (selected)
							g.FillRectangle(Brushes.Navy, text);
						g.DrawString(p.Task.Name, font, textBrush, text, format);
					}
					else
					{
						Rectangle bar = new Rectangle(x, y, width, BarHeight);
						g.FillRectangle(selected ? Brushes.Navy : barBrush, bar);
						g.DrawRectangle(Pens.Black, bar);
						format.Alignment = StringAlignment.Center;
						g.DrawString(p.Task.Name, font, textBrush, bar, format);
						format.Alignment = StringAlignment.Near;
					}
				}
			}

			if (!printing)
			{
				for (int day = 0; day < 7; day++)
				{
					if (!dayOverflows[day])
						continue;
					int right = start.X + (day + 1) * ColumnWidth - 4;
					int bottom = start.Y + RowHeight - 4;
					g.FillPolygon(Brushes.Black, new Point[] { new Point(right - 8, bottom - 4), new Point(right, bottom - 4), new Point(right - 4, bottom) });
				}
			}
		}

		/// <summary>
		/// Adds to overflows, once each and ordered by ID, the tasks of the week that do not fit a
		/// week row of this height.
		/// </summary>
		public void AddOverflowForWeek(DateTime currentDate, SortedList overflows, int RowHeight)
		{
			int slots = SlotsIn(RowHeight);
			foreach (Placement p in LayoutWeek(currentDate))
			{
				if (p.Slot >= slots && !overflows.ContainsKey(p.Task.ID))
					overflows.Add(p.Task.ID, new OverflowTask(p.Task));
			}
		}

		/// <summary>
		/// Selects the task drawn in this slot of the day's week at dColumn (0 to 1) across the
		/// day. Returns whether there was one; if not, nothing stays selected.
		/// </summary>
		public bool SelectTask(DateTime day, int slot, double dColumn)
		{
			selectedTask.Clear();
			if (slot >= mScreenSlots)
				return false;
			DateTime weekStart = WeekStartOf(day);
			double x = (day.Date - weekStart).Days + dColumn;
			foreach (Placement p in LayoutWeek(weekStart))
			{
				if (p.Slot == slot && p.Left <= x && x < p.Right)
				{
					selectedTask.Add(p.Task);
					return true;
				}
			}
			return false;
		}

		public void SetNotSeleted()
		{
			selectedTask.Clear();
		}

		public bool HasInfo()
		{
			return selectedTask.Count > 0;
		}

		public bool HasNotes()
		{
			if (selectedTask.Count == 0)
				return false;
			Task task = (Task)selectedTask[0];
			return task.Notes != null && task.Notes != "";
		}

		public void ShowTaskInfo()
		{
			ShowTaskInfo(TaskInfoEnum.General);
		}

		public void ShowNotes()
		{
			ShowTaskInfo(TaskInfoEnum.Notes);
		}

		private void ShowTaskInfo(TaskInfoEnum tab)
		{
			if (selectedTask.Count == 0)
				return;
			TaskInfo info = new TaskInfo((Task)selectedTask[0], tab);
			info.ShowDialog();
			info.Dispose();
		}

		public bool WorkingDay(DateTime day)
		{
			return mCalendar.isWorkingDate(day);
		}

		/// <summary>
		/// Asks which of the file's base calendars gives the working days shaded. Returns true
		/// when another one was chosen.
		/// </summary>
		public bool SetCalendar()
		{
			using (Form dialog = new Form())
			using (Label label = new Label())
			using (ComboBox combo = new ComboBox())
			using (Button ok = new Button())
			using (Button cancel = new Button())
			{
				dialog.Text = Global.lang.HPVDictionary["kFRMTimescale"].ToString();
				dialog.Font = new Font("Tahoma", 8.25F);
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.MaximizeBox = dialog.MinimizeBox = dialog.ShowInTaskbar = false;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ClientSize = new Size(280, 76);
				label.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Calendar"].ToString();
				label.Location = new Point(8, 12);
				label.Size = new Size(80, 21);
				label.TextAlign = ContentAlignment.MiddleLeft;
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
				combo.Location = new Point(92, 12);
				combo.Size = new Size(180, 21);
				foreach (MPXCalendar calendar in mFile.BaseCalendars)
				{
					combo.Items.Add(calendar.Name);
					if (calendar == mCalendar)
						combo.SelectedIndex = combo.Items.Count - 1;
				}
				ok.Text = Global.lang.HPVDictionary["kOK"].ToString();
				ok.DialogResult = DialogResult.OK;
				ok.Location = new Point(116, 44);
				cancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				cancel.DialogResult = DialogResult.Cancel;
				cancel.Location = new Point(197, 44);
				dialog.Controls.AddRange(new Control[] { label, combo, ok, cancel });
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;

				if (dialog.ShowDialog() != DialogResult.OK || combo.SelectedIndex < 0)
					return false;
				int index = 0;
				foreach (MPXCalendar calendar in mFile.BaseCalendars)
				{
					if (index++ == combo.SelectedIndex)
					{
						bool changed = calendar != mCalendar;
						mCalendar = calendar;
						return changed;
					}
				}
				return false;
			}
		}
	}

	/// <summary>
	/// A task listed on the overflow page of a printed calendar: the texts of its ID, name,
	/// start and finish.
	/// </summary>
	public class OverflowTask
	{
		public string ID;
		public string Name;
		public string StartDate;
		public string FinishDate;

		public OverflowTask(Task task)
		{
			ID = task.ID.ToString();
			Name = task.Name;
			StartDate = task.Start.ToString();
			FinishDate = task.Finish.ToString();
		}
	}
}
