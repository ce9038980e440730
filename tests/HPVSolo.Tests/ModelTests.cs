/*
 * Reads Examples/Example.mpp into an MPPFile, runs Reprocess, and turns each task or resource,
 * with its dates, links, work, cost and late values, into one string compared against a fixed
 * list. Example builds a fresh file per test after Harness.SetUpGlobal has set up Global.lang,
 * which MPPFile takes, so no test sees another's changes. Date and Days turn times and slack
 * minutes into the short forms used in the expected strings. The last test writes a byte file and
 * a copy of the example with one broken field into a temporary folder and checks the MPXException
 * that reading them raises.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The plan model (stubs/Velvario.HPV7/Model) read through MPPFile from Examples/Example.mpp: Standard calendar
	/// Mon-Fri 8-12 and 13-17, Monday 3/17/2025 a holiday, Eva Fox off on Fridays; the expected values are worked out
	/// by hand from the file's records.
	/// </summary>
	public class ModelTests
	{
		[Fact]
		public void TheExampleGivesItsOutlineLinksDatesDurationsWorkAndCostInItsCalendarsWorkingTime()
		{
			MPPFile file = Example();

			ArrayList tasks = new ArrayList();
			foreach (Task t in file.AllTasks)
			{
				// Each line holds ID, name, outline level, parent ID when there is one, flags,
				// dates, duration, work hours and cost rounded to whole dollars; predecessors
				// follow as "<" plus their ID and link type, with a lag only when it isn't zero,
				// as in "<5FS+2 days".
				string line = t.ID + " " + t.Name + " L" + t.OutlineLevel + (t.ParentTask != null ? " in " + t.ParentTask.ID : "")
					+ (t.Summary.Bool ? " summary" : "") + (t.Milestone.Bool ? " milestone" : "") + (t.ExternalTask.Bool ? " external" : "")
					+ " | " + Date(t.Start) + " - " + Date(t.Finish) + " | " + t.Duration + " | " + t.Work.Work + "h $" + t.Cost.Cost.ToString("0", CultureInfo.InvariantCulture);
				foreach (MPPRelation link in t.Predecessors)
					line += " <" + link.RelTask.ID + link.TypeString + (link.Duration.Minutes != 0 ? "+" + link.Duration : "");
				tasks.Add(line);
			}
			Assert.Equal(new object[] {
				"0 Office Move L0 summary | 3/3 08:00 - 3/24 17:00 | 15 days | 136h $7760",
				"1 Office move L1 in 0 summary | 3/3 08:00 - 3/24 17:00 | 15 days | 136h $7760",
				"2 Planning L2 in 1 summary | 3/3 08:00 - 3/10 17:00 | 6 days | 52h $3140",
				"3 Kick-off meeting L3 in 2 | 3/3 08:00 - 3/3 17:00 | 1 day | 12h $740",
				"4 Choose new site L3 in 2 | 3/4 08:00 - 3/10 17:00 | 5 days | 40h $2400 <3FS",
				"5 Plan approved L3 in 2 milestone | 3/10 17:00 - 3/10 17:00 | 0 days | 0h $0 <4FS",
				"6 Preparation L2 in 1 summary | 3/7 08:00 - 3/19 17:00 | 8 days | 52h $2800",
				// 2 days after 3/10 17:00, then 4 days without the holiday.
				"7 Pack office L3 in 6 | 3/13 08:00 - 3/19 17:00 | 4 days | 32h $1480 <5FS+2 days",
				"8 Set up network L3 in 6 | 3/7 08:00 - 3/11 17:00 | 3 days | 20h $1320 <4SS+3 days",
				"9 Test systems L3 in 6 external | 3/19 08:00 - 3/19 17:00 | 1 day | 0h $0 <8FS",
				"10 IT checklist L3 in 6 summary | 3/13 08:00 - 3/19 17:00 | 4 days | 0h $0",
				"11 Moving day L2 in 1 | 3/20 08:00 - 3/21 17:00 | 2 days | 32h $1820 <7FS <8FF+1 day",
				"12 Move completed L2 in 1 milestone | 3/21 17:00 - 3/21 17:00 | 0 days | 0h $0 <11FS",
				"13 Hand over keys L2 in 1 | 3/24 08:00 - 3/24 17:00 | 1 day | 0h $0 <12FS" }, tasks.ToArray());
			Assert.Equal(new DateTime(2025, 3, 24, 17, 0, 0), file.ProjectHeader.FinishDate);
			// TasksIDs[10] is IT checklist, the fourth task (7, 8, 9, 10) under Preparation, which
			// is the second part of Office move, hence 1.2.4.
			Assert.Equal("1.2.4", ((Task)file.TasksIDs[10]).OutlineNumber);
			Assert.True(((Task)file.TasksIDs[10]).IsSubproject);
		}

		[Fact]
		public void ItsCalendarsGiveTheWorkingWeekTheHolidayAndAResourcesOwnDays()
		{
			MPPFile file = Example();
			MPXCalendar standard = file.GetProjectCalendar();
			// AllResources[2] is the resource with ID 3, the one off on Fridays.
			MPXCalendar eva = ((Resource)file.AllResources[2]).ResourceCalendar;

			Assert.Equal(new object[] { "Standard" }, Names(file.BaseCalendars));
			// A Saturday, then the holiday Monday and the Tuesday after it.
			Assert.False(standard.isWorkingDate(new DateTime(2025, 3, 15)));
			Assert.False(standard.isWorkingDate(new DateTime(2025, 3, 17)));
			Assert.True(standard.isWorkingDate(new DateTime(2025, 3, 18)));
			// Friday 12:00 to Tuesday 10:00: Friday afternoon and two hours on Tuesday.
			Assert.Equal(360, standard.GetWorkingMinutes(new DateTime(2025, 3, 14, 12, 0, 0), new DateTime(2025, 3, 18, 10, 0, 0)));
			// From Friday 16:00, 60 minutes run to 17:00; the weekend and the holiday Monday are
			// skipped, and the other 60 end at 9:00 on Tuesday.
			Assert.Equal(new DateTime(2025, 3, 18, 9, 0, 0), standard.AddWorkingMinutes(new DateTime(2025, 3, 14, 16, 0, 0), 120));

			// Thursday midnight to Friday midnight holds 8-12 and 13-17, which is 480 minutes, for
			// this resource.
			Assert.Equal(480, eva.GetWorkingMinutes(new DateTime(2025, 3, 13), new DateTime(2025, 3, 14)));
			Assert.False(eva.isWorkingDate(new DateTime(2025, 3, 14)));
			Assert.False(eva.isWorkingDate(new DateTime(2025, 3, 17)));
			Assert.True(eva.isWorkingDate(new DateTime(2025, 3, 18)));
		}

		[Fact]
		public void ItsResourcesGetTheWorkAndCostOfTheirAssignmentsAtTheirRates()
		{
			MPPFile file = Example();

			ArrayList resources = new ArrayList();
			foreach (Resource r in file.AllResources)
			{
				// Each line holds ID, name, "material" for non-work resources, standard rate, work
				// and cost totals and overallocation, then each assignment as task ID @ units, its
				// work and its cost; for example the second resource's task 7 is 32 h at $40,
				// $1280, plus $100 per use, $1380.
				string line = r.ID + " " + r.Name + (r.IsWork() ? "" : " material") + " $" + r.StandardRate.Amount.ToString("0.00", CultureInfo.InvariantCulture)
					+ " " + r.Work.Work + "h $" + r.Cost.Cost.ToString("0", CultureInfo.InvariantCulture) + (r.Overallocated.Bool ? " overallocated" : "") + ":";
				foreach (ResourceAssignment a in r.ResourceAssignments)
					line += " " + a.Task.ID + "@" + a.Units.Percent + " " + a.Work.Work + " $" + a.Cost.Cost.ToString("0", CultureInfo.InvariantCulture);
				resources.Add(line);
			}
			// Carl costs $100 per use; Eva does not work on Fridays (3/7 of task 8, 3/21 of task 11); 40 boxes at $2.50.
			Assert.Equal(new object[] {
				"1 Anna Berg $60.00 68h $4080 overallocated: 3@100 8 $480 4@100 40 $2400 8@50 12 $720 11@50 8 $480",
				"2 Carl Diaz $40.00 52h $2380: 3@50 4 $260 7@100 32 $1380 11@100 16 $740",
				"3 Eva Fox $75.00 16h $1200: 8@50 8 $600 11@100 8 $600",
				"4 Packing boxes material $2.50 40h $100: 7@40 40 $100" }, resources.ToArray());
			// A task without resources works through one assignment without a resource.
			Task milestone = (Task)file.TasksIDs[12];
			Assert.True(milestone.IsUnassigned);
			// The milestone's first assignment carries no resource.
			Assert.Null(((ResourceAssignment)milestone.ResourceAssignments[0]).Resource);
		}

		[Fact]
		public void TheBackwardPassGivesLateDatesSlackAndTheCriticalPath()
		{
			MPPFile file = Example();

			ArrayList tasks = new ArrayList();
			foreach (Task t in file.AllTasks)
			{
				// The late fields come back null for the external task 9, which then shows its ID
				// alone.
				object lateStart = t.GetTaskFieldValue((int)EColumnTask.tLateStart);
				object totalSlack = t.GetTaskFieldValue((int)EColumnTask.tTotalSlack);
				object freeSlack = t.GetTaskFieldValue((int)EColumnTask.tFreeSlack);
				tasks.Add(t.ID + (t.Critical.Bool ? " critical" : "") + (lateStart == null ? "" : " " + Date((DateTime)lateStart)
					+ " - " + Date((DateTime)t.GetTaskFieldValue((int)EColumnTask.tLateFinish)) + " total " + Days(totalSlack) + " free " + Days(freeSlack)));
			}
			// The deadline of 5 (3/7 17:00) is a day before it finishes: 3, 4 and 5 have -1 day of slack, but 3 is
			// complete. 7 -> 11 -> 12 -> 13 end the plan; 8 may slip until 11's finish less 1 day; the inserted
			// plan 10 until the end; the external task 9 is another plan's.
			Assert.Equal(new object[] {
				"0 critical 2/28 08:00 - 3/24 17:00 total -1 free 0",
				"1 critical 2/28 08:00 - 3/24 17:00 total -1 free 0",
				"2 critical 2/28 08:00 - 3/7 17:00 total -1 free 0",
				"3 2/28 08:00 - 2/28 17:00 total -1 free 0",
				"4 critical 3/3 08:00 - 3/7 17:00 total -1 free 0",
				"5 critical 3/7 17:00 - 3/7 17:00 total -1 free 0",
				"6 critical 3/13 08:00 - 3/24 17:00 total 0 free 0",
				"7 critical 3/13 08:00 - 3/19 17:00 total 0 free 0",
				"8 3/18 08:00 - 3/20 17:00 total 6 free 6",
				"9",
				"10 3/19 08:00 - 3/24 17:00 total 3 free 3",
				"11 critical 3/20 08:00 - 3/21 17:00 total 0 free 0",
				"12 critical 3/21 17:00 - 3/21 17:00 total 0 free 0",
				"13 critical 3/24 08:00 - 3/24 17:00 total 0 free 0" }, tasks.ToArray());
		}

		[Fact]
		public void ABinaryMppOrAMalformedRecordEndsInMPXExceptionWithTheProgramsMessage()
		{
			Harness.SetUpGlobal();
			string folder = Path.Combine(Path.GetTempPath(), "modeltests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string binary = Path.Combine(folder, "Binary.mpp");
			// A short byte array written as an .mpp file.
			File.WriteAllBytes(binary, new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1, 0, 0, 0, 0 });
			string[] lines = File.ReadAllLines(Harness.Example("Example.mpp"));
			// The first line starting with "70,12," has ",11,Yes," turned into ",11XY,Yes,", so
			// one field carries XY where a link type is read; at is zero-based, hence the at + 1
			// below.
			int at = Array.FindIndex(lines, delegate (string l) { return l.StartsWith("70,12,"); });
			lines[at] = lines[at].Replace(",11,Yes,", ",11XY,Yes,");
			string malformed = Path.Combine(folder, "Malformed.mpp");
			File.WriteAllLines(malformed, lines);

			// Both the constructor and Reprocess run inside the delegate, so the exception may
			// come from either.
			MPXException refused = Assert.Throws<MPXException>(delegate { new MPPFile(binary, 0, Global.lang).Reprocess(); });
			MPXException broken = Assert.Throws<MPXException>(delegate { new MPPFile(malformed, 0, Global.lang).Reprocess(); });

			// MainSolo.FileOpen shows an MPXException only when it carries this text.
			Assert.Equal(Global.lang.ValueForKeyNewLine("kException_InvalidFile"), refused.Message);
			Assert.Equal(refused.Message, broken.Message);
			// The inner message names the 1-based line, the reason and, in brackets, the bad
			// value.
			Assert.StartsWith("Line " + (at + 1) + ": ", broken.InnerException.Message);
			Assert.Contains("'XY' is not a link type", broken.InnerException.Message);
			Assert.EndsWith("[11XY]", broken.InnerException.Message);
		}

		static MPPFile Example()
		{
			Harness.SetUpGlobal();
			MPPFile file = new MPPFile(Harness.Example("Example.mpp"), 0, Global.lang);
			file.Reprocess();
			return file;
		}

		static string Date(DateTime date)
		{
			// The invariant culture keeps "M/d HH:mm" the same on any machine, for example "3/3
			// 08:00".
			return date.ToString("M/d HH:mm", CultureInfo.InvariantCulture);
		}

		static string Days(object minutes)
		{
			// Slack minutes divided by a 480-minute day: -480 gives "-1" and 2880 gives "6". The
			// cast unboxes, so the field value must be a boxed double.
			return ((double)minutes / 480).ToString(CultureInfo.InvariantCulture);
		}

		static object[] Names(ArrayList calendars)
		{
			ArrayList names = new ArrayList();
			foreach (MPXCalendar c in calendars)
				names.Add(c.Name);
			return names.ToArray();
		}
	}
}
