// Stands in for the UnityScript runtime library: only the namespace UnityScript.Lang that the scripts name.
namespace UnityScript.Lang
{
	internal class Lang
	{
	}
}
