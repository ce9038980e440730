// Replacement, written for this project, of the field values of assignments of the Velvario.HPV7 library.
using System;

namespace Velvario.HPV7.Mpp
{
	public partial class ResourceAssignment
	{
		/// <summary>
		/// The text of an assignment row of a usage view in the column of this field. In the task
		/// usage (rowKind ClassType.TASK, the kind of the columns) the field is a task field and the row
		/// names the resource; in the resource usage (ClassType.RESOURCE) it is a resource field and the
		/// row names the task. Fields an assignment has no value for give an empty text.
		/// </summary>
		public string GetAssignmetFieldText(int field, ResourceAssignment assignment, ClassType rowKind, int dateFormat, Lang lang)
		{
			if (assignment == null)
				assignment = this;
			MPPFile file = assignment.Task.ParentFile;
			if (lang == null)
				lang = file.Lang;
			object value = assignment.GetAssignmentFieldObject(field, rowKind);
			if (value == null)
				return "";
			if (value is MPPWork && assignment.Resource != null && !assignment.Resource.IsWork())
				return FieldFormat.Material(((MPPWork)value).Work, assignment.Resource.MaterialLabel);
			return FieldFormat.Text(file, value, GetFieldType.GetType(field, IsTaskRow(rowKind) ? ClassType.Resource : ClassType.Task),
				dateFormat, lang);
		}

		/// <summary>
		/// The value of the assignment in the column of this field, to compare, sort and group by
		/// (see Task.GetTaskFieldValue); null when the assignment has none.
		/// </summary>
		public object GetAssignmentFieldValue(int field, ClassType rowKind)
		{
			return FieldFormat.Plain(GetAssignmentFieldObject(field, rowKind));
		}

		/// <summary>
		/// True for rows of the resource usage view, which list the tasks of a resource: their columns are resource
		/// fields (the kind the grid passes).
		/// </summary>
		private static bool IsTaskRow(ClassType rowKind)
		{
			return rowKind == ClassType.RESOURCE;
		}

		private object GetAssignmentFieldObject(int field, ClassType rowKind)
		{
			if (IsTaskRow(rowKind))
			{
				switch ((EColumnResource)field)
				{
					case EColumnResource.rrName: return TaskName;
					case EColumnResource.rrMaxUnits: return Units;
					case EColumnResource.rrWork: return Work;
					case EColumnResource.rrActualWork: return ActualWork;
					case EColumnResource.rrCost: return Cost;
					case EColumnResource.rrActualCost: return ActualCost;
					case EColumnResource.rrNotes: return Notes;
					case EColumnResource.rrStart: return Start;
					case EColumnResource.rrFinish: return Finish;
					default: return null;
				}
			}
			switch ((EColumnTask)field)
			{
				case EColumnTask.tName: return ResourceName;
				case EColumnTask.tWork: return Work;
				case EColumnTask.tActualWork: return ActualWork;
				case EColumnTask.tCost: return Cost;
				case EColumnTask.tActualCost: return ActualCost;
				case EColumnTask.tNotes: return Notes;
				case EColumnTask.tLevelingDelay: return Delay;
				case EColumnTask.tStart: return Start;
				case EColumnTask.tFinish: return Finish;
				case EColumnTask.tActualStart: return ActualStart;
				case EColumnTask.tActualFinish: return ActualFinish;
				default: return null;
			}
		}
	}
}
