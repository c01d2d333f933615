// Stands in for the Boo runtime that UnityScript code uses: Boo.Lang.Hash.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}
