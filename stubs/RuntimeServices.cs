// Stand-in for Boo's runtime (Boo.Lang.Runtime.RuntimeServices), which the UnityScript compiler's
// output calls for late-bound member access. Only the calls the scripts make, by reflection.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object GetProperty(object target, string name) => target.GetType().GetProperty(name).GetValue(target);

		public static object Coerce(object value, Type toType) => value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}
