/*
 * Holds the values gathered for a routine: two strings, three string-to-string maps, a list of
 * entries and three flags. Each one is exposed through a plain property that stores and returns
 * the same reference without checks.
 */
using System.Collections.Generic;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// Holds values gathered for a routine.
	/// </summary>
	public class RoutineData : DesignerNode
	{
		private string outputs;
		private string dependencies;
		private Dictionary<string, string> primaryMap;
		private Dictionary<string, string> secondaryMap;
		private Dictionary<string, string> tertiaryMap;
		private List<string> entries;
		private bool firstFlag;
		private bool secondFlag;
		private bool thirdFlag;

		public string Outputs
		{
			get { return outputs; }
			set { outputs = value; }
		}

		public string Dependencies
		{
			get { return dependencies; }
			set { dependencies = value; }
		}

		public Dictionary<string, string> PrimaryMap
		{
			get { return primaryMap; }
			set { primaryMap = value; }
		}

		public Dictionary<string, string> SecondaryMap
		{
			get { return secondaryMap; }
			set { secondaryMap = value; }
		}

		public Dictionary<string, string> TertiaryMap
		{
			get { return tertiaryMap; }
			set { tertiaryMap = value; }
		}

		public List<string> Entries
		{
			get { return entries; }
			set { entries = value; }
		}

		public bool FirstFlag
		{
			get { return firstFlag; }
			set { firstFlag = value; }
		}

		public bool SecondFlag
		{
			get { return secondFlag; }
			set { secondFlag = value; }
		}

		public bool ThirdFlag
		{
			get { return thirdFlag; }
			set { thirdFlag = value; }
		}

		/// <summary>
		/// Nothing is initialized, so the maps and the list are null and the flags false until a
		/// caller sets them.
		/// </summary>
		public RoutineData()
		{
		}
	}
}
