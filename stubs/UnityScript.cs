// A plain stand-in of the UnityScript runtime (not the real one): the one piece that the converted scripts call.
namespace UnityScript.Lang {
	public class Array : System.Collections.Generic.List<object> {
		public int push(object value) { Add(value); return Count; }
	}
}
