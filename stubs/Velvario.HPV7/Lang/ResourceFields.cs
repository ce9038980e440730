// Replacement, written for this project, of the field values of resources of the Velvario.HPV7 library.
using System;

namespace Velvario.HPV7.Mpp
{
	public partial class Resource
	{
		/// <summary>
		/// The field's value as the cells show it (see Task.GetTaskFieldText); the work of a
		/// material resource is a quantity with its label and its rates have no time unit.
		/// </summary>
		public string GetResourceFieldText(int field, int dateFormat, Lang lang)
		{
			if (lang == null)
				lang = ParentFile.Lang;
			object value = GetResourceFieldObject(field);
			if (!IsWork() && value is MPPWork)
				return FieldFormat.Material(((MPPWork)value).Work, MaterialLabel);
			if (!IsWork() && value is MPPRate)
				return FieldFormat.Cost(ParentFile, (double)((MPPRate)value).Amount);
			return FieldFormat.Text(ParentFile, value, GetFieldType.GetType(field, ClassType.Resource), dateFormat, lang);
		}

		public Type GetResourceFieldType(int field)
		{
			return MPPFields.GetType(field, ClassType.Resource);
		}

		/// <summary>
		/// The field's value to compare, sort and group by (see Task.GetTaskFieldValue).
		/// </summary>
		public object GetResourceFieldValue(int field)
		{
			return FieldFormat.Plain(GetResourceFieldObject(field));
		}

		/// <summary>
		/// The field's value as the plan holds it: a member of the resource, a difference of two,
		/// or the value the MPX record gave for the field.
		/// </summary>
		private object GetResourceFieldObject(int field)
		{
			switch ((EColumnResource)field)
			{
				case EColumnResource.rrID: return IsCreatedByAGroupStyle ? null : (object)ID;
				case EColumnResource.rrName: return Name;
				case EColumnResource.rrInitials: return Initials;
				case EColumnResource.rrGroup: return Group;
				case EColumnResource.rrMaxUnits: return MaxUnits;
				case EColumnResource.rrBaseCalendar: return !IsWork() ? null : ResourceCalendar == null ? ParentFile.GetProjectCalendar() : ResourceCalendar.BaseCalendar ?? ResourceCalendar;
				case EColumnResource.rrStandardRate: return StandardRate;
				case EColumnResource.rrOvertimeRate: return OvertimeRate;
				case EColumnResource.rrCode: return Code;
				case EColumnResource.rrActualCost: return ActualCost;
				case EColumnResource.rrCost: return Cost;
				case EColumnResource.rrWork: return Work;
				case EColumnResource.rrActualWork: return ActualWork;
				case EColumnResource.rrBaselineWork: return BaselineWork;
				case EColumnResource.rrBaselineCost: return BaselineCost;
				case EColumnResource.rrCostPerUse: return CostPerUse;
				case EColumnResource.rrAccrueAt: return AccrueAt;
				case EColumnResource.rrNotes: return Notes;
				case EColumnResource.rrRemainingWork: return RemainingWork;
				case EColumnResource.rrRemainingCost:
					if (Cost == null || ActualCost == null)
						return null;
					return new MPPCost(ParentFile, Cost.Cost - ActualCost.Cost);
				case EColumnResource.rrPercentWorkComplete:
					return new MPPPercent(Work.Work > 0 ? (decimal)Math.Round(ActualWork.Work * 100 / Work.Work) : 0);
				case EColumnResource.rrWorkVariance: return new MPPWork(Work.Work - BaselineWork.Work);
				case EColumnResource.rrCostVariance:
					if (Cost == null || BaselineCost == null)
						return null;
					return new MPPCost(ParentFile, Cost.Cost - BaselineCost.Cost);
				case EColumnResource.rrOverallocated: return Overallocated;
				case EColumnResource.rrPeak: return Peak;
				case EColumnResource.rrUniqueID: return IsCreatedByAGroupStyle ? null : (object)UniqueID;
				case EColumnResource.rrEmailAddress: return EmailAddress;
				case EColumnResource.rrType: return this.Type;
				case EColumnResource.rrMaterialLabel: return MaterialLabel;
				case EColumnResource.rrWindowsUserAccount: return WindowsUserAccount;
				case EColumnResource.rrBookingType: return BookingType;
				case EColumnResource.rrAvailableFrom: return AvailableFrom;
				case EColumnResource.rrAvailableTo: return AvailableTo;
				case EColumnResource.rrHyperlink: return Hyperlink;
				case EColumnResource.rrHyperlinkAddress: return HyperlinkAddress;
				case EColumnResource.rrHyperlinkSubAddress: return HyperlinkSubAddress;
				case EColumnResource.rrHyperlinkHref: return HyperlinkHref;
				case EColumnResource.rrStart: return Earliest(true);
				case EColumnResource.rrFinish: return Earliest(false);
				case EColumnResource.rrIndicators: return null;
				default:
					MPPFields.FieldInfo info = MPPFields.Find(field, true);
					return info != null && info.Mpx != 0 ? GetValue(info.Mpx) : null;
			}
		}

		/// <summary>
		/// The earliest start (start true) or the latest finish of the resource's assignments.
		/// </summary>
		private MPPDate Earliest(bool start)
		{
			MPPDate found = MPPDate.NA;
			foreach (ResourceAssignment ra in ResourceAssignments)
			{
				MPPDate date = start ? ra.Start : ra.Finish;
				if (date == null || date.IsNull)
					continue;
				if (found.IsNull || (start ? date.Date < found.Date : date.Date > found.Date))
					found = date;
			}
			return found;
		}
	}
}
