// Stand-in for internals of the Informix ADO.NET provider that its own file in IBM.Data.Informix/
// (IfxConnectionStringBuilder) calls: argument errors (ADP, ODC), the high precision fitting
// setting, connection string keywords, session time zone offsets and resource attributes.
using System;
using System.ComponentModel;
using System.Resources;
using System.Text.RegularExpressions;

namespace IBM.Data.Informix
{
	internal static class ADP
	{
		/// <summary>Writes the exception to the trace and gives it back to be thrown.</summary>
		internal static Exception TraceException(Exception e)
		{
			if (IfxTrace.IsTraceOn())
				IfxTrace.PDData(0u, IfxTrace.TRACE_DATA_FORMAT_STRING, e.GetType().Name + ": " + e.Message);
			return e;
		}

		internal static Exception Argument(string message) { return TraceException(new ArgumentException(message)); }
		internal static Exception ArgumentNull(string parameter) { return TraceException(new ArgumentNullException(parameter)); }
		internal static Exception InvalidConnectionOption(string keyword) { return Argument("Invalid value for connection string keyword '" + keyword + "'."); }

		internal static void CheckArgumentNull(object value, string parameter)
		{
			if (value == null)
				throw ArgumentNull(parameter);
		}
	}

	internal static class ODC
	{
		internal static Exception InvalidArgument()
		{
			return ADP.TraceException(new ArgumentException("Invalid argument."));
		}
	}

	/// <summary>How values of high precision types (DECIMAL(32)) are fitted into .NET types.</summary>
	internal enum CS_FitHighPrecisionType
	{
		UnInitialized,
		Decimal,
		Double,
		String,
	}

	internal static class nmpUtils
	{
		internal static string FitHighPrecisionType_GetStringKeyValue(CS_FitHighPrecisionType value)
		{
			return value == CS_FitHighPrecisionType.UnInitialized ? "" : value.ToString();
		}

		internal static CS_FitHighPrecisionType FitHighPrecisionType_SetStringKeyValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return CS_FitHighPrecisionType.UnInitialized;
			try
			{
				return (CS_FitHighPrecisionType)Enum.Parse(typeof(CS_FitHighPrecisionType), value.Trim(), true);
			}
			catch (ArgumentException)
			{
				throw ADP.InvalidConnectionOption("FitHighPrecisionType");
			}
		}
	}

	internal static class IfxConnectionString
	{
		internal static class LowerCaseKEYWORDS
		{
			internal const string Authentication = "authentication";
			internal const string ClientEncAlg = "clientencalg";
		}
	}

	/// <summary>Offsets from UTC a session time zone may be given as: [+|-]hh:mm, from -12:59 to +14:00.</summary>
	internal static class IfxDateTimeOffset
	{
		private static readonly Regex s_offset = new Regex(@"^\s*([+-])?(\d{1,2}):(\d{2})\s*$");

		internal static bool IsValidOffset(string value)
		{
			Match m = s_offset.Match(value ?? "");
			if (!m.Success)
				return false;
			int hours = int.Parse(m.Groups[2].Value);
			int minutes = int.Parse(m.Groups[3].Value);
			if (minutes > 59)
				return false;
			if (m.Groups[1].Value == "-")
				return hours <= 12;
			return hours < 14 || hours == 14 && minutes == 0;
		}
	}

	/// <summary>Description of a property, read from the provider's resources (IfxResources.resx).</summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResDescriptionAttribute : DescriptionAttribute
	{
		private bool _replaced;

		public ResDescriptionAttribute(string key) : base(key)
		{
		}

		public override string Description
		{
			get
			{
				if (!_replaced)
				{
					_replaced = true;
					DescriptionValue = IfxResources.Get(base.Description);
				}
				return base.Description;
			}
		}
	}

	/// <summary>Category of a property, read from the provider's resources (IfxResources.resx).</summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResCategoryAttribute : CategoryAttribute
	{
		public ResCategoryAttribute(string key) : base(key)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return IfxResources.Get(value);
		}
	}

	internal static class IfxResources
	{
		private static readonly ResourceManager s_resources = new ResourceManager("IBM.Data.Informix.IfxResources", typeof(IfxResources).Assembly);

		internal static string Get(string key)
		{
			return s_resources.GetString(key) ?? key;
		}
	}
}
