// Stand-in for the GeneXus runtime: string, number and date functions, and the base of SDTs (GeneXus.Utils).
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using GeneXus.Application;
namespace GeneXus.Utils
{
	public static class StringUtil
	{
		public static String RTrim( String s )
		{
			return (s == null) ? "" : s.TrimEnd(' ');
		}

		public static int StringSearch( String s, String sub, int start )
		{
			if ( start < 1 || start > s.Length + 1 )
			{
				return 0;
			}
			return s.IndexOf(sub, start - 1, StringComparison.Ordinal) + 1;
		}

		public static String Substring( String s, int start, int length )
		{
			int from = Math.Max(start, 1) - 1;
			if ( from >= s.Length )
			{
				return "";
			}
			return s.Substring(from, (length < 0) ? s.Length - from : Math.Min(length, s.Length - from));
		}

		public static String Str( decimal value, int length, int decimals )
		{
			return value.ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
		}

		public static int StrCmp( String a, String b )
		{
			return String.CompareOrdinal(RTrim(a), RTrim(b));
		}
	}

	public static class NumberUtil
	{
		public static decimal Val( String s, String decimalPoint )
		{
			Match number = Regex.Match(s, @"^\s*[-+]?(\d+(" + Regex.Escape(decimalPoint) + @"\d*)?|" + Regex.Escape(decimalPoint) + @"\d+)");
			return number.Success ? decimal.Parse(number.Value.Replace(decimalPoint, "."), NumberStyles.Float, CultureInfo.InvariantCulture) : 0;
		}
	}

	public static class DateTimeUtil
	{
		public static DateTime ServerNow( IGxContext context, String dataStore )
		{
			DateTime now = DateTime.Now;
			return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
		}

		public static DateTime TAdd( DateTime dateTime, int seconds )
		{
			return dateTime.AddSeconds(seconds);
		}
	}

	public static class GXUtil
	{
		public static void SaveToEventLog( String source, Exception ex )
		{
			Console.Error.WriteLine(source + ": " + ex);
		}
	}

	public class GxUserType
	{
		public String ToXml( bool includeHeader, bool includeState, String name, String nameSpace )
		{
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			if ( nameSpace == "" )
			{
				namespaces.Add("", "");
			}
			StringWriter output = new StringWriter();
			using ( XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { OmitXmlDeclaration = ! includeHeader }) )
			{
				new XmlSerializer(GetType(), new XmlRootAttribute(name) { Namespace = nameSpace }).Serialize(writer, this, namespaces);
			}
			return output.ToString();
		}
	}
}
