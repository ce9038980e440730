// Replacement, written for this project, of the field tables of the Velvario.HPV7 library.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Task field ids (the numbers tables, sorts, filters and groups name a task field by).
	/// </summary>
	public enum EColumnTask
	{
		tWork = 0, tBaselineWork = 1, tActualWork = 2, tWorkVariance = 3, tRemainingWork = 4,
		tCost = 5, tBaselineCost = 6, tActualCost = 7, tFixedCost = 8, tCostVariance = 9, tRemainingCost = 10,
		tBCWP = 11, tBCWS = 12, tSV = 13, tName = 14, tNotes = 15, tWBS = 16, tConstraintType = 17,
		tConstraintDate = 18, tCritical = 19, tLevelingDelay = 20, tFreeSlack = 21, tTotalSlack = 22, tID = 23,
		tMilestone = 24, tPriority = 25, tSubprojectFile = 26, tBaselineDuration = 27, tActualDuration = 28,
		tDuration = 29, tDurationVariance = 30, tRemainingDuration = 31, tPercentComplete = 32,
		tPercentWorkComplete = 33, tStart = 35, tFinish = 36, tEarlyStart = 37, tEarlyFinish = 38,
		tLateStart = 39, tLateFinish = 40, tActualStart = 41, tActualFinish = 42, tBaselineStart = 43,
		tBaselineFinish = 44, tStartVariance = 45, tFinishVariance = 46, tPredecessors = 47, tSuccessors = 48,
		tResourceNames = 49, tResourceInitials = 50,
		tText1 = 51, tStart1 = 52, tFinish1 = 53, tText2 = 54, tStart2 = 55, tFinish2 = 56, tText3 = 57,
		tStart3 = 58, tFinish3 = 59, tText4 = 60, tStart4 = 61, tFinish4 = 62, tText5 = 63, tStart5 = 64,
		tFinish5 = 65, tText6 = 66, tText7 = 67, tText8 = 68, tText9 = 69, tText10 = 70, tMarked = 71,
		tFlag1 = 72, tFlag2 = 73, tFlag3 = 74, tFlag4 = 75, tFlag5 = 76, tFlag6 = 77, tFlag7 = 78, tFlag8 = 79,
		tFlag9 = 80, tFlag10 = 81, tRollup = 82, tCV = 83, tProject = 84, tOutlineLevel = 85, tUniqueID = 86,
		tNumber1 = 87, tNumber2 = 88, tNumber3 = 89, tNumber4 = 90, tNumber5 = 91, tSummary = 92, tCreated = 93,
		tUniqueIDPredecessors = 95, tUniqueIDSuccessors = 96, tResume = 99, tStop = 100, tOutlineNumber = 102,
		tDuration1 = 103, tDuration2 = 104, tDuration3 = 105, tCost1 = 106, tCost2 = 107, tCost3 = 108,
		tHideBar = 109, tConfirmed = 110, tUpdateNeeded = 111, tContact = 112, tResourceGroup = 113, tACWP = 120,
		tType = 128, tHyperlink = 138, tHyperlinkAddress = 139, tHyperlinkSubAddress = 140, tHyperlinkHref = 141,
		tCalendar = 151, tDeadline = 152, tEstimated = 153, tRecurring = 154, tExternalTask = 155,
		tOverallocated = 156, tIndicators = 205
	}

	/// <summary>
	/// Resource field ids.
	/// </summary>
	public enum EColumnResource
	{
		rrID = 0, rrName = 1, rrInitials = 2, rrGroup = 3, rrMaxUnits = 4, rrBaseCalendar = 5, rrStandardRate = 6,
		rrOvertimeRate = 7, rrText1 = 8, rrText2 = 9, rrCode = 10, rrActualCost = 11, rrCost = 12, rrWork = 13,
		rrActualWork = 14, rrBaselineWork = 15, rrOvertimeWork = 16, rrBaselineCost = 17, rrCostPerUse = 18,
		rrAccrueAt = 19, rrNotes = 20, rrRemainingCost = 21, rrRemainingWork = 22, rrWorkVariance = 23,
		rrCostVariance = 24, rrOverallocated = 25, rrPeak = 26, rrUniqueID = 27, rrPercentWorkComplete = 29,
		rrText3 = 30, rrText4 = 31, rrText5 = 32, rrEmailAddress = 35, rrType = 40, rrMaterialLabel = 41,
		rrWindowsUserAccount = 42, rrBookingType = 43, rrAvailableFrom = 44, rrAvailableTo = 45,
		rrIndicators = 86, rrHyperlink = 217, rrHyperlinkAddress = 218, rrHyperlinkSubAddress = 219,
		rrHyperlinkHref = 220, rrFinish = 262, rrStart = 265
	}

	/// <summary>
	/// The kind of value a field holds, which decides how its text is formatted.
	/// </summary>
	public static class GetFieldType
	{
		public enum MPPType
		{
			String, Date, Duration, DurationVariance, Work, Cost, Rate, Percent, Units, Number, Bool, Integer,
			ConstraintType, TaskType, AccrueType, BookingType, ResourceType, RelationList, TextList, Calendar,
			Indicators
		}

		/// <summary>
		/// The kind of the field; a field id no table knows is String.
		/// </summary>
		public static MPPType GetType(int field, ClassType type)
		{
			MPPFields.FieldInfo info = MPPFields.Find(field, MPPFields.IsResource(type));
			return info != null ? info.Type : MPPType.String;
		}
	}

	/// <summary>
	/// The field tables: id, language key of the title, and kind of every task and resource field.
	/// </summary>
	public static class MPPFields
	{
		public class FieldInfo
		{
			public readonly int ID;
			public readonly string Key;
			public readonly GetFieldType.MPPType Type;
			/// <summary>The number of the field in an MPX record (0: MPX has none).</summary>
			public readonly int Mpx;

			public FieldInfo(int id, string key, GetFieldType.MPPType type, int mpx)
			{
				ID = id;
				Key = key;
				Type = type;
				Mpx = mpx;
			}
		}

		private static Hashtable mTaskFields;
		private static Hashtable mResourceFields;

		public static Hashtable TaskFieldTable
		{
			get
			{
				if (mTaskFields == null)
					mTaskFields = BuildTaskFields();
				return mTaskFields;
			}
		}

		public static Hashtable ResourceFieldTable
		{
			get
			{
				if (mResourceFields == null)
					mResourceFields = BuildResourceFields();
				return mResourceFields;
			}
		}

		/// <summary>
		/// True for the class types that name resource fields.
		/// </summary>
		public static bool IsResource(ClassType type)
		{
			return type == ClassType.Resource;
		}

		public static FieldInfo Find(int field, bool resource)
		{
			return (FieldInfo)(resource ? ResourceFieldTable[field] : TaskFieldTable[field]);
		}

		/// <summary>
		/// The type of value the field holds, as the AutoFilter dialog tests it.
		/// </summary>
		public static Type GetType(int field, ClassType type)
		{
			return TypeOf(GetFieldType.GetType(field, type));
		}

		internal static Type TypeOf(GetFieldType.MPPType kind)
		{
			switch (kind)
			{
				case GetFieldType.MPPType.Date: return typeof(MPPDate);
				case GetFieldType.MPPType.Duration: return typeof(MPPDuration);
				case GetFieldType.MPPType.DurationVariance: return typeof(MPPDurationVariance);
				case GetFieldType.MPPType.Work: return typeof(MPPWork);
				case GetFieldType.MPPType.Cost: return typeof(MPPCost);
				case GetFieldType.MPPType.Rate: return typeof(MPPCost);
				case GetFieldType.MPPType.Percent: return typeof(MPPPercent);
				case GetFieldType.MPPType.Units: return typeof(MPPPercent);
				case GetFieldType.MPPType.Number: return typeof(MPPNumber);
				case GetFieldType.MPPType.Bool: return typeof(MPPBool);
				case GetFieldType.MPPType.Integer: return typeof(int);
				case GetFieldType.MPPType.ConstraintType: return typeof(MPPConstraintType);
				case GetFieldType.MPPType.TaskType: return typeof(MPPTaskType);
				case GetFieldType.MPPType.AccrueType: return typeof(MPPAccrueType);
				case GetFieldType.MPPType.BookingType: return typeof(MPPBookingType);
				case GetFieldType.MPPType.RelationList: return typeof(MPPRelationList);
				case GetFieldType.MPPType.TextList: return typeof(MPPTextList);
				case GetFieldType.MPPType.Calendar: return typeof(MPXCalendar);
				default: return typeof(string);
			}
		}

		private static void Add(Hashtable table, int id, string key, GetFieldType.MPPType type, int mpx)
		{
			table[id] = new FieldInfo(id, key, type, mpx);
		}

		private static void Add(Hashtable table, int id, string key, GetFieldType.MPPType type)
		{
			Add(table, id, key, type, 0);
		}

		private static Hashtable BuildTaskFields()
		{
			Hashtable t = new Hashtable();
			GetFieldType.MPPType S = GetFieldType.MPPType.String, D = GetFieldType.MPPType.Date,
				U = GetFieldType.MPPType.Duration, V = GetFieldType.MPPType.DurationVariance,
				W = GetFieldType.MPPType.Work, C = GetFieldType.MPPType.Cost, P = GetFieldType.MPPType.Percent,
				N = GetFieldType.MPPType.Number, B = GetFieldType.MPPType.Bool, I = GetFieldType.MPPType.Integer;
			Add(t, (int)EColumnTask.tWork, "TASK_WORK", W, 20);
			Add(t, (int)EColumnTask.tBaselineWork, "TASK_BASELINE_WORK", W, 21);
			Add(t, (int)EColumnTask.tActualWork, "TASK_ACTUAL_WORK", W, 22);
			Add(t, (int)EColumnTask.tWorkVariance, "TASK_WORK_VARIANCE", W, 24);
			Add(t, (int)EColumnTask.tRemainingWork, "TASK_REMAINING_WORK", W, 23);
			Add(t, (int)EColumnTask.tCost, "TASK_COST", C, 30);
			Add(t, (int)EColumnTask.tBaselineCost, "TASK_BASELINE_COST", C, 31);
			Add(t, (int)EColumnTask.tActualCost, "TASK_ACTUAL_COST", C, 32);
			Add(t, (int)EColumnTask.tFixedCost, "TASK_FIXED_COST", C, 35);
			Add(t, (int)EColumnTask.tCostVariance, "TASK_COST_VARIANCE", C, 34);
			Add(t, (int)EColumnTask.tRemainingCost, "TASK_REMAINING_COST", C, 33);
			Add(t, (int)EColumnTask.tBCWP, "TASK_BCWP", C, 86);
			Add(t, (int)EColumnTask.tBCWS, "TASK_BCWS", C, 85);
			Add(t, (int)EColumnTask.tSV, "TASK_SV", C, 87);
			Add(t, (int)EColumnTask.tName, "TASK_NAME", S, 1);
			Add(t, (int)EColumnTask.tNotes, "TASK_NOTES", S);
			Add(t, (int)EColumnTask.tWBS, "TASK_WBS", S, 2);
			Add(t, (int)EColumnTask.tConstraintType, "TASK_CONSTRAINT_TYPE", GetFieldType.MPPType.ConstraintType, 91);
			Add(t, (int)EColumnTask.tConstraintDate, "TASK_CONSTRAINT_DATE", D, 68);
			Add(t, (int)EColumnTask.tCritical, "TASK_CRITICAL", B, 82);
			Add(t, (int)EColumnTask.tLevelingDelay, "TASK_LEVELING_DELAY", U, 92);
			Add(t, (int)EColumnTask.tFreeSlack, "TASK_FREE_SLACK", U, 93);
			Add(t, (int)EColumnTask.tTotalSlack, "TASK_TOTAL_SLACK", U, 94);
			Add(t, (int)EColumnTask.tID, "TASK_ID", I, 90);
			Add(t, (int)EColumnTask.tMilestone, "TASK_MILESTONE", B, 81);
			Add(t, (int)EColumnTask.tPriority, "TASK_PRIORITY", I, 95);
			Add(t, (int)EColumnTask.tSubprojectFile, "TASK_SUBPROJECT_FILE", S, 96);
			Add(t, (int)EColumnTask.tBaselineDuration, "TASK_BASELINE_DURATION", U, 41);
			Add(t, (int)EColumnTask.tActualDuration, "TASK_ACTUAL_DURATION", U, 42);
			Add(t, (int)EColumnTask.tDuration, "TASK_DURATION", U, 40);
			Add(t, (int)EColumnTask.tDurationVariance, "TASK_DURATION_VARIANCE", V, 45);
			Add(t, (int)EColumnTask.tRemainingDuration, "TASK_REMAINING_DURATION", U, 43);
			Add(t, (int)EColumnTask.tPercentComplete, "TASK_PERCENT_COMPLETE", P, 44);
			Add(t, (int)EColumnTask.tPercentWorkComplete, "TASK_PERCENT_WORK_COMPLETE", P, 25);
			Add(t, (int)EColumnTask.tStart, "TASK_START", D, 50);
			Add(t, (int)EColumnTask.tFinish, "TASK_FINISH", D, 51);
			Add(t, (int)EColumnTask.tEarlyStart, "TASK_EARLY_START", D, 52);
			Add(t, (int)EColumnTask.tEarlyFinish, "TASK_EARLY_FINISH", D, 53);
			Add(t, (int)EColumnTask.tLateStart, "TASK_LATE_START", D, 54);
			Add(t, (int)EColumnTask.tLateFinish, "TASK_LATE_FINISH", D, 55);
			Add(t, (int)EColumnTask.tActualStart, "TASK_ACTUAL_START", D, 58);
			Add(t, (int)EColumnTask.tActualFinish, "TASK_ACTUAL_FINISH", D, 59);
			Add(t, (int)EColumnTask.tBaselineStart, "TASK_BASELINE_START", D, 56);
			Add(t, (int)EColumnTask.tBaselineFinish, "TASK_BASELINE_FINISH", D, 57);
			Add(t, (int)EColumnTask.tStartVariance, "TASK_START_VARIANCE", V, 66);
			Add(t, (int)EColumnTask.tFinishVariance, "TASK_FINISH_VARIANCE", V, 67);
			Add(t, (int)EColumnTask.tPredecessors, "TASK_PREDECESSORS", GetFieldType.MPPType.RelationList, 70);
			Add(t, (int)EColumnTask.tSuccessors, "TASK_SUCCESSORS", GetFieldType.MPPType.RelationList, 71);
			Add(t, (int)EColumnTask.tResourceNames, "TASK_RESOURCE_NAMES", GetFieldType.MPPType.TextList, 72);
			Add(t, (int)EColumnTask.tResourceInitials, "TASK_RESOURCE_INITIALS", GetFieldType.MPPType.TextList, 73);
			int[] text = { 51, 54, 57, 60, 63, 66, 67, 68, 69, 70 };
			for (int i = 0; i < text.Length; i++)
				Add(t, text[i], "TASK_TEXT" + (i + 1), S, 4 + i);
			int[] start = { 52, 55, 58, 61, 64 };
			int[] mpxStart = { 60, 62, 64, 126, 128 };
			for (int i = 0; i < start.Length; i++)
			{
				Add(t, start[i], "TASK_START" + (i + 1), D, mpxStart[i]);
				Add(t, start[i] + 1, "TASK_FINISH" + (i + 1), D, mpxStart[i] + 1);
			}
			Add(t, (int)EColumnTask.tMarked, "TASK_MARKED", B, 83);
			for (int i = 0; i < 10; i++)
				Add(t, (int)EColumnTask.tFlag1 + i, "TASK_FLAG" + (i + 1), B, 110 + i);
			Add(t, (int)EColumnTask.tRollup, "TASK_ROLLUP", B, 84);
			Add(t, (int)EColumnTask.tCV, "TASK_CV", C, 88);
			Add(t, (int)EColumnTask.tProject, "TASK_PROJECT", S, 97);
			Add(t, (int)EColumnTask.tOutlineLevel, "TASK_OUTLINE_LEVEL", I, 3);
			Add(t, (int)EColumnTask.tUniqueID, "TASK_UNIQUE_ID", I, 98);
			for (int i = 0; i < 5; i++)
				Add(t, (int)EColumnTask.tNumber1 + i, "TASK_NUMBER" + (i + 1), N, 140 + i);
			Add(t, (int)EColumnTask.tSummary, "TASK_SUMMARY", B, 120);
			Add(t, (int)EColumnTask.tCreated, "TASK_CREATED", D, 125);
			Add(t, (int)EColumnTask.tUniqueIDPredecessors, "TASK_UNIQUE_ID_PREDECESSORS", GetFieldType.MPPType.RelationList, 74);
			Add(t, (int)EColumnTask.tUniqueIDSuccessors, "TASK_UNIQUE_ID_SUCCESSORS", GetFieldType.MPPType.RelationList, 75);
			Add(t, (int)EColumnTask.tResume, "TASK_RESUME", D, 152);
			Add(t, (int)EColumnTask.tStop, "TASK_STOP", D, 150);
			Add(t, (int)EColumnTask.tOutlineNumber, "TASK_OUTLINE_NUMBER", S, 99);
			for (int i = 0; i < 3; i++)
			{
				Add(t, (int)EColumnTask.tDuration1 + i, "TASK_DURATION" + (i + 1), U, 46 + i);
				Add(t, (int)EColumnTask.tCost1 + i, "TASK_COST" + (i + 1), C, 36 + i);
			}
			Add(t, (int)EColumnTask.tHideBar, "TASK_HIDE_BAR", B, 123);
			Add(t, (int)EColumnTask.tConfirmed, "TASK_CONFIRMED", B, 135);
			Add(t, (int)EColumnTask.tUpdateNeeded, "TASK_UPDATE_NEEDED", B, 136);
			Add(t, (int)EColumnTask.tContact, "TASK_CONTACT", S, 15);
			Add(t, (int)EColumnTask.tResourceGroup, "TASK_RESOURCE_GROUP", S, 16);
			Add(t, (int)EColumnTask.tACWP, "TASK_ACWP", C);
			Add(t, (int)EColumnTask.tType, "TASK_TYPE", GetFieldType.MPPType.TaskType);
			Add(t, (int)EColumnTask.tHyperlink, "TASK_HYPERLINK", S);
			Add(t, (int)EColumnTask.tHyperlinkAddress, "TASK_HYPERLINK_ADDRESS", S);
			Add(t, (int)EColumnTask.tHyperlinkSubAddress, "TASK_HYPERLINK_SUBADDRESS", S);
			Add(t, (int)EColumnTask.tHyperlinkHref, "TASK_HYPERLINK_HREF", S);
			Add(t, (int)EColumnTask.tCalendar, "TASK_CALENDAR", GetFieldType.MPPType.Calendar);
			Add(t, (int)EColumnTask.tDeadline, "TASK_DEADLINE", D);
			Add(t, (int)EColumnTask.tEstimated, "TASK_ESTIMATED", B);
			Add(t, (int)EColumnTask.tRecurring, "TASK_RECURRING", B);
			Add(t, (int)EColumnTask.tExternalTask, "TASK_EXTERNAL_TASK", B);
			Add(t, (int)EColumnTask.tOverallocated, "TASK_OVERALLOCATED", B);
			Add(t, (int)EColumnTask.tIndicators, "TASK_INDICATORS", GetFieldType.MPPType.Indicators);
			return t;
		}

		private static Hashtable BuildResourceFields()
		{
			Hashtable r = new Hashtable();
			GetFieldType.MPPType S = GetFieldType.MPPType.String, D = GetFieldType.MPPType.Date,
				W = GetFieldType.MPPType.Work, C = GetFieldType.MPPType.Cost;
			Add(r, (int)EColumnResource.rrID, "RESOURCE_ID", GetFieldType.MPPType.Integer, 40);
			Add(r, (int)EColumnResource.rrName, "RESOURCE_NAME", S, 1);
			Add(r, (int)EColumnResource.rrInitials, "RESOURCE_INITIALS", S, 2);
			Add(r, (int)EColumnResource.rrGroup, "RESOURCE_GROUP", S, 3);
			Add(r, (int)EColumnResource.rrMaxUnits, "RESOURCE_MAX_UNITS", GetFieldType.MPPType.Units, 41);
			Add(r, (int)EColumnResource.rrBaseCalendar, "RESOURCE_BASE_CALENDAR", GetFieldType.MPPType.Calendar, 48);
			Add(r, (int)EColumnResource.rrStandardRate, "RESOURCE_STANDARD_RATE", GetFieldType.MPPType.Rate, 42);
			Add(r, (int)EColumnResource.rrOvertimeRate, "RESOURCE_OVERTIME_RATE", GetFieldType.MPPType.Rate, 43);
			Add(r, (int)EColumnResource.rrText1, "RESOURCE_TEXT1", S, 5);
			Add(r, (int)EColumnResource.rrText2, "RESOURCE_TEXT2", S, 6);
			Add(r, (int)EColumnResource.rrCode, "RESOURCE_CODE", S, 4);
			Add(r, (int)EColumnResource.rrActualCost, "RESOURCE_ACTUAL_COST", C, 32);
			Add(r, (int)EColumnResource.rrCost, "RESOURCE_COST", C, 30);
			Add(r, (int)EColumnResource.rrWork, "RESOURCE_WORK", W, 20);
			Add(r, (int)EColumnResource.rrActualWork, "RESOURCE_ACTUAL_WORK", W, 22);
			Add(r, (int)EColumnResource.rrBaselineWork, "RESOURCE_BASELINE_WORK", W, 21);
			Add(r, (int)EColumnResource.rrOvertimeWork, "RESOURCE_OVERTIME_WORK", W, 24);
			Add(r, (int)EColumnResource.rrBaselineCost, "RESOURCE_BASELINE_COST", C, 31);
			Add(r, (int)EColumnResource.rrCostPerUse, "RESOURCE_COST_PER_USE", C, 44);
			Add(r, (int)EColumnResource.rrAccrueAt, "RESOURCE_ACCRUE_AT", GetFieldType.MPPType.AccrueType, 45);
			Add(r, (int)EColumnResource.rrNotes, "RESOURCE_NOTES", S, 10);
			Add(r, (int)EColumnResource.rrRemainingCost, "RESOURCE_REMAINING_COST", C, 33);
			Add(r, (int)EColumnResource.rrRemainingWork, "RESOURCE_REMAINING_WORK", W, 23);
			Add(r, (int)EColumnResource.rrWorkVariance, "RESOURCE_WORK_VARIANCE", W, 25);
			Add(r, (int)EColumnResource.rrCostVariance, "RESOURCE_COST_VARIANCE", C, 34);
			Add(r, (int)EColumnResource.rrOverallocated, "RESOURCE_OVERALLOCATED", GetFieldType.MPPType.Bool, 46);
			Add(r, (int)EColumnResource.rrPeak, "RESOURCE_PEAK", GetFieldType.MPPType.Units, 47);
			Add(r, (int)EColumnResource.rrUniqueID, "RESOURCE_UNIQUE_ID", GetFieldType.MPPType.Integer, 49);
			Add(r, (int)EColumnResource.rrPercentWorkComplete, "RESOURCE_PERCENT_WORK_COMPLETE", GetFieldType.MPPType.Percent, 26);
			Add(r, (int)EColumnResource.rrText3, "RESOURCE_TEXT3", S, 7);
			Add(r, (int)EColumnResource.rrText4, "RESOURCE_TEXT4", S, 8);
			Add(r, (int)EColumnResource.rrText5, "RESOURCE_TEXT5", S, 9);
			Add(r, (int)EColumnResource.rrEmailAddress, "RESOURCE_EMAIL_ADDRESS", S, 11);
			Add(r, (int)EColumnResource.rrType, "RESOURCE_TYPE", GetFieldType.MPPType.ResourceType);
			Add(r, (int)EColumnResource.rrMaterialLabel, "RESOURCE_MATERIAL_LABEL", S);
			Add(r, (int)EColumnResource.rrWindowsUserAccount, "RESOURCE_WINDOWS_USER_ACCOUNT", S);
			Add(r, (int)EColumnResource.rrBookingType, "RESOURCE_BOOKING_TYPE", GetFieldType.MPPType.BookingType);
			Add(r, (int)EColumnResource.rrAvailableFrom, "RESOURCE_AVAILABLE_FROM", D);
			Add(r, (int)EColumnResource.rrAvailableTo, "RESOURCE_AVAILABLE_TO", D);
			Add(r, (int)EColumnResource.rrIndicators, "RESOURCE_INDICATORS", GetFieldType.MPPType.Indicators);
			Add(r, (int)EColumnResource.rrHyperlink, "RESOURCE_HYPERLINK", S);
			Add(r, (int)EColumnResource.rrHyperlinkAddress, "RESOURCE_HYPERLINK_ADDRESS", S);
			Add(r, (int)EColumnResource.rrHyperlinkSubAddress, "RESOURCE_HYPERLINK_SUBADDRESS", S);
			Add(r, (int)EColumnResource.rrHyperlinkHref, "RESOURCE_HYPERLINK_HREF", S);
			Add(r, (int)EColumnResource.rrFinish, "RESOURCE_FINISH", D);
			Add(r, (int)EColumnResource.rrStart, "RESOURCE_START", D);
			return r;
		}
	}
}
