// A plain stand-in of the UnityScript runtime (not the real one): the two pieces that the converted scripts call.
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static float UnboxSingle(object value) => System.Convert.ToSingle(value);
	}
}

namespace UnityScript.Lang {
	public class Array : System.Collections.Generic.List<object> {
		public int push(object value) { Add(value); return Count; }
	}
}
