using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Velvario.HPV_Solo;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The language file (Languages/En.xml read through Lang).
	/// </summary>
	public class LangTests
	{
		[Fact]
		public void EveryKeyTheProgramReadsIsInTheLanguageFile()
		{
			Harness.SetUpGlobal();
			// The tests run in tests/HPVSolo.Tests/bin of the repository; the keys are read where the code names
			// them literally: ValueForKey("k"), ValueForKeyNewLine("k"), HPVDictionary["k"].
			string repository = Path.GetFullPath(Path.Combine(Harness.App, Path.Combine("..", Path.Combine("..", ".."))));
			Regex read = new Regex("(?:ValueForKey(?:NewLine)?\\(|HPVDictionary\\[)\\s*@?\"([^\"]*)\"\\s*[\\)\\]]");
			ArrayList keys = new ArrayList();
			ArrayList missing = new ArrayList();
			foreach (string folder in new string[] { Path.Combine("001_VelvarioHPVSolo", "src"), "stubs" })
				foreach (string file in Directory.GetFiles(Path.Combine(repository, folder), "*.cs", SearchOption.AllDirectories))
					foreach (Match m in read.Matches(File.ReadAllText(file)))
					{
						string key = m.Groups[1].Value;
						if (keys.Contains(key))
							continue;
						keys.Add(key);
						if (!Global.lang.HPVDictionary.ContainsKey(key))
							missing.Add(key + " (" + Path.GetFileName(file) + ")");
					}

			Assert.True(keys.Count > 700, keys.Count + " keys found");
			Assert.Empty(missing);
		}
	}
}
