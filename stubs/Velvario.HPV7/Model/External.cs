// Replacement, written for this project, of the links to other plans of the plan library Velvario.HPV7
// (inserted plans, resource pools, links to tasks of other plans).
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// An inserted plan: the task that stands for it and where its file is.
	/// </summary>
	public class SubprojectInfo
	{
		private int mTaskUniqueId;
		private string mSubProjectPath;
		private string mBrowsePath;
		private string mLocalPath;

		internal SubprojectInfo(int taskUniqueId, string subProjectPath, string browsePath)
		{
			mTaskUniqueId = taskUniqueId;
			mSubProjectPath = subProjectPath;
			mBrowsePath = browsePath;
			mLocalPath = browsePath;
		}

		/// <summary>Unique ID of the task that stands for the inserted plan.</summary>
		public int TaskUniqueId
		{
			get { return mTaskUniqueId; }
		}

		/// <summary>The plan's file as the task's Subproject File field gives it.</summary>
		public string SubProjectPath
		{
			get { return mSubProjectPath; }
		}

		/// <summary>The file as found from the opened plan (its folder, or a subfolder when SearchSubfolders is on).</summary>
		public string BrowsePath
		{
			get { return mBrowsePath; }
		}

		/// <summary>The file to open for it on this computer (the user may pick another one).</summary>
		public string SubProjectLocalPath
		{
			get { return mLocalPath; }
			set { mLocalPath = value; }
		}
	}

	/// <summary>
	/// The inserted plans of a plan, by the unique ID of their task.
	/// </summary>
	public class SubprojectsInfo : SortedList
	{
	}

	/// <summary>
	/// The resource pool a plan shares its resources with.
	/// </summary>
	public class ResourcePoolInfo
	{
		/// <summary>The pool's file as the plan gives it.</summary>
		public string ResourcePoolLocalPath = "";
		/// <summary>The pool's file as found from the plan's folder.</summary>
		public string BrowsePath = "";
		/// <summary>The pool plan once loaded (LoadResourcePool).</summary>
		public MPPFile RPFile;
	}

	/// <summary>Direction of a link to another plan, seen from this plan.</summary>
	public enum LinkType
	{
		Predecessor, Successor
	}

	/// <summary>
	/// One way an external task differs from the task of the other plan it stands for.
	/// </summary>
	public class Difference
	{
		private string mText;
		internal string Field;
		internal object NewValue;

		internal Difference(string field, string text, object newValue)
		{
			Field = field;
			mText = text;
			NewValue = newValue;
		}

		public string TextToDisplay
		{
			get { return mText; }
		}
	}

	/// <summary>
	/// A link between a task of this plan and an external task (LocalTask: the row that stands for the task of
	/// the other plan), with the differences found between that row and the other plan as it is now.
	/// </summary>
	public class ExternalLink
	{
		private LinkType mType;
		private Task mLocalTask;
		private MPPRelation mRelation;
		internal ArrayList mDifferences = new ArrayList();

		internal ExternalLink(LinkType type, Task localTask, MPPRelation relation)
		{
			mType = type;
			mLocalTask = localTask;
			mRelation = relation;
		}

		public LinkType Type
		{
			get { return mType; }
		}

		public Task LocalTask
		{
			get { return mLocalTask; }
		}

		/// <summary>The link's type as text: "FS", "SS" ...</summary>
		public string LinkingType
		{
			get { return mRelation.TypeString; }
		}

		/// <summary>The date of the external task the link depends on: its finish for a predecessor linked
		/// from its finish, otherwise its start.</summary>
		public MPPDate Date
		{
			get
			{
				bool fromFinish = mType == LinkType.Predecessor
					? mRelation.Type == RelationEnum.FinishToStart || mRelation.Type == RelationEnum.FinishToFinish
					: mRelation.Type == RelationEnum.FinishToFinish || mRelation.Type == RelationEnum.StartToFinish;
				return fromFinish ? mLocalTask.Finish : mLocalTask.Start;
			}
		}

		public MPPPercent Completed
		{
			get { return mLocalTask.PercentComplete; }
		}

		public ArrayList Differences
		{
			get { return mDifferences; }
		}

		public bool HasVisibleDifferences
		{
			get { return mDifferences.Count > 0; }
		}

		/// <summary>Takes the other plan's values into the external task and drops the differences.</summary>
		public void AcceptDifferences()
		{
			foreach (Difference d in mDifferences)
			{
				switch (d.Field)
				{
					case "Name": mLocalTask.Name = (string)d.NewValue; break;
					case "Start": mLocalTask.Start = (MPPDate)d.NewValue; break;
					case "Finish": mLocalTask.Finish = (MPPDate)d.NewValue; break;
					case "Duration": mLocalTask.Duration = (MPPDuration)d.NewValue; break;
					case "PercentComplete": mLocalTask.PercentComplete = (MPPPercent)d.NewValue; break;
				}
			}
			mDifferences.Clear();
		}
	}

	/// <summary>
	/// A task of this plan that is linked to tasks of other plans, with its links.
	/// </summary>
	public class ExternalLinkedTask
	{
		private Task mLinkedTask;
		private ArrayList mLinks = new ArrayList();

		internal ExternalLinkedTask(Task linkedTask)
		{
			mLinkedTask = linkedTask;
		}

		public Task LinkedTask
		{
			get { return mLinkedTask; }
		}

		public ArrayList ExternalLinks
		{
			get { return mLinks; }
		}

		/// <summary>True when one of its links comes from an external predecessor.</summary>
		public bool HasPredecessors()
		{
			foreach (ExternalLink link in mLinks)
				if (link.Type == LinkType.Predecessor)
					return true;
			return false;
		}

		public bool HasSuccessors()
		{
			foreach (ExternalLink link in mLinks)
				if (link.Type == LinkType.Successor)
					return true;
			return false;
		}
	}
}
