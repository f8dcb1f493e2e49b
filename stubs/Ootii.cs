// Stand-in for the ootii message dispatcher (com.ootii.Messages): Setup imports the namespace and
// calls nothing. C# needs one type in a namespace for `using` to compile.
namespace com.ootii.Messages
{
	internal static class NamespacePlaceholder
	{
	}
}
