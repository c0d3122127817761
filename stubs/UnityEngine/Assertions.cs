// Stand-in for UnityEngine.Assertions: the namespace that the code names; it asserts nothing here.
namespace UnityEngine.Assertions {

	public static class Assert {
	}
}
