// Stand-in for the Prime31 plugins: only the namespace the scripts import (nothing of it is used).
namespace Prime31
{
	// A namespace exists only with a type in it.
	internal static class Prime31Namespace
	{
	}
}
