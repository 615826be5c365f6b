// Stand-in for the Boo runtime library's Hash, which Game's connect strings use.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable {}
}
