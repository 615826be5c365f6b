// Stand-in for the Boo and UnityScript runtime libraries that the converted scripts call.
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	public class Hash : Hashtable {}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object left, object right) { return string.Concat(left, right); }
		public static bool EqualityOperator(object left, object right) { return Equals(left, right); }
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
	}
}
