// Stands in for the Boo runtime that UnityScript code uses: Boo.Lang.Hash and RuntimeServices.op_Addition.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object lhs, object rhs) { return string.Concat(lhs, rhs); }
	}
}
