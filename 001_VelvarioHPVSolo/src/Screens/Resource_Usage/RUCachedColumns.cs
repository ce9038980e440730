using System;
using System.Collections;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens.Task_Usage;

namespace Velvario.HPV_Solo.Screens.Resource_Usage
{
	/// <summary>
	/// Creates Column Hashtable for Resource Usage.
	/// </summary>
	public class RUCachedColumns : TUCachedColumns, IDisposable
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="mFile">The Mpp file.</param>
		public RUCachedColumns(MPPFile mFile) : base(mFile)
		{

		}

		#endregion Construction

		#region Methods

		/// <summary>
		/// Creates a column Hashtable represented by the start and finish date.
		/// </summary>
		public override System.Collections.Hashtable CreateColumn(System.DateTime start, System.DateTime finish)
		{
			// Create a read only column
			Hashtable column = new Hashtable();

			// The column maps each assignment, each resource, the key "Unassigned" and each
			// unassigned task to its MPXDuration for the interval between start and finish.
			Resource r;
			MPXDuration cell;
			
			// Iterate over Resources
			foreach (Resource r2 in mFile.AllResources)
			{
				r = r2;

				if (!r.IsNull)
				{
					cell = new MPXDuration(0, 0);
					cell.Overallocated = false;

					// if resource is of type Material, 
					// tag it so cell content 
					// indicates Units instead of Work
					if (r.Type.ResourceType == MPPResourceTypeEnum.Material)
					{
						cell.ResourceMaterialLabel = " ";
					}

					// Iterate over the Resource Assignments
					MPXDuration dur;
					foreach (ResourceAssignment ra in r.ResourceAssignments)
					{
						// Get Duration
						dur = ra.TPDList.GetDurationForInterval(start, finish);

						// if resource is of type Material, 
						// tag it so cell content 
						// indicates Units instead of Work
						if (ra.Resource.Type.ResourceType == MPPResourceTypeEnum.Material)
						{
							dur.ResourceMaterialLabel = " ";
						}

						// A repeated assignment keeps its first duration in the column, but its
						// duration is still added to the resource total below.
						if (!column.Contains(ra))
							column.Add(ra, dur);

						cell.Duration += dur.Duration;
						// The resource cell takes its Type from the last assignment. With no
						// assignments it keeps the type from the MPXDuration(0, 0) constructor.
						cell.Type = dur.Type;

						// Resource is overallocated, if one of the assignments is overalloc
						if (dur.Overallocated)
							cell.Overallocated = true;
					}

					// calculate the overallocation of the resource
					if (!cell.Overallocated)
						cell.Overallocated = r.TPDList.GetIntervalOverallocation(start, finish);

					if (!column.Contains(r))
						column.Add(r, cell);
				}				
			}

			// calculate the unassigned resource
			MPXDuration unass = new MPXDuration(0, 0);
			// The column is created fresh on each call, so this key cannot collide here.
			column.Add("Unassigned", unass);

			// Iterate over all tasks
			MPXDuration tmp;
			foreach (Task t in mFile.AllTasks)
			{
				// is the task unassigned?
				if (t.Unassigned)
				{
					tmp = t.TPDList.GetDurationForInterval(start ,finish);
					// Hashtable.Add throws if the same task occurs twice in AllTasks.
					column.Add(t, tmp);
					unass.Duration += tmp.Duration;
					unass.Type = tmp.Type;
				}
			}

			return column;
		}

		#endregion Methods

		#region Dispose

		/// <summary>
		/// Dispose the instance.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();
		}

		#endregion Dispose
	}
}
