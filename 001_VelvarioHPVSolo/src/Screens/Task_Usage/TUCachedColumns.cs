/*
 * Builds and caches columns that map each task and each resource assignment in an MPP file to its
 * duration within a time interval. GetDuration goes through GetColumn, which looks up a column by
 * interval start and calls CreateColumn only on a miss, storing the result in ColumnsCache. Parent
 * totals follow the active view's task hierarchy as it stands when a column is built. Dispose
 * empties every cached column and then the cache itself.
 */
using System;
using System.Collections;

namespace Velvario.HPV_Solo.Screens.Task_Usage {

  public class TUCachedColumns : IDisposable {
    public Velvario.HPV7.Mpp.MPPFile mFile;
    /// <summary>
    /// Keyed by interval start only, with one Hashtable of durations per start.
    /// </summary>
    public SortedList ColumnsCache = new SortedList();

    public TUCachedColumns(HPV7.Mpp.MPPFile mFile) {
      this.mFile = mFile;
    }

    public Hashtable GetColumn(DateTime start, DateTime finish) {
      // A later call with the same start but a different finish gets back the column first built
      // for that start.
      Hashtable column = (Hashtable) ColumnsCache[start];
      if (column == null) {
        column = CreateColumn(start, finish);
        ColumnsCache[start] = column;
      }
      return column;
    }

    public virtual Hashtable CreateColumn(DateTime start, DateTime finish) {
      Hashtable column = new Hashtable();
      foreach (Velvario.HPV7.Mpp.Task task in mFile.AllTasks) {
        // Every task starts at a zero duration, so it has an entry even when nothing falls in the
        // interval.
        column.Add(task, new Velvario.HPV7.Mpp.MPXDuration(0, 1));

        if (!task.Unassigned) {
          foreach (Velvario.HPV7.Mpp.ResourceAssignment r in task.ResourceAssignments) {
            if (r != null && r.Task == task && r.Resource != null) {
              Velvario.HPV7.Mpp.MPXDuration duration = r.TPDList.GetDurationForInterval(start, finish);
              // Material assignments get their label set to a single space.
              if (r.Resource.Type.ResourceType == Velvario.HPV7.Mpp.MPPResourceTypeEnum.mrtMaterial)
                duration.ResourceMaterialLabel = " ";
              column.Add(r, duration);

              if (r.Resource != null && r.Resource.IsWork()) {
                // sum durations up the task parent hierarchy
                for (Velvario.HPV7.Mpp.Task task2 = task; task2 != null; task2 = (Velvario.HPV7.Mpp.Task) task2.ParentItem[Global.app.activeView.View.Name]) {
                  if (!column.Contains(task2))
                    column.Add(task2, new Velvario.HPV7.Mpp.MPXDuration(0, 1));
                  Velvario.HPV7.Mpp.MPXDuration duration2 = (Velvario.HPV7.Mpp.MPXDuration) column[task2];
                  duration2.Duration += duration.Duration;
                  // The running total takes the type of the last duration added to it.
                  duration2.Type = duration.Type;
                }
              }
            }
          }
        } else {
          Velvario.HPV7.Mpp.MPXDuration duration = task.TPDList.GetDurationForInterval(start, finish);
          if (!column.Contains(task)) {
            column.Add(task, duration);
          } else {
            Velvario.HPV7.Mpp.MPXDuration duration2 = (Velvario.HPV7.Mpp.MPXDuration) column[task];
            duration2.Duration += duration.Duration;
            duration2.Type = duration.Type;
          }
          // sum durations up the task parent hierarchy
          for (Velvario.HPV7.Mpp.Task task2 = (Velvario.HPV7.Mpp.Task)task.ParentItem[Global.app.activeView.View.Name]; task2 != null; task2 = (Velvario.HPV7.Mpp.Task)task2.ParentItem[Global.app.activeView.View.Name]) {
            if (!column.Contains(task2))
              column.Add(task2, new Velvario.HPV7.Mpp.MPXDuration(0, 1));
            Velvario.HPV7.Mpp.MPXDuration duration2 = (Velvario.HPV7.Mpp.MPXDuration) column[task2];
            duration2.Duration += duration.Duration;
            duration2.Type = duration.Type;
          }
        }
      }

      return column;
    }

    public Velvario.HPV7.Mpp.MPXDuration GetDuration(Object TaskOrAssignment, DateTime start, DateTime finish) {
      return (Velvario.HPV7.Mpp.MPXDuration) (GetColumn(start, finish))[TaskOrAssignment];
    }

    #region IDisposable Members

    /// <summary>
    /// Only the cached tables are cleared; mFile is left as it is.
    /// </summary>
    public void Dispose() {
      foreach (Hashtable hashtable in ColumnsCache.Values) {
        hashtable.Clear();
      }
      ColumnsCache.Clear();
    }

    #endregion
  }
}
