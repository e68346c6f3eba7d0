// Stand-in for the namespace Stores that Test.cs imports (with `using Stores;`) and never uses.
// A C# namespace exists only if it holds a type, so it holds one internal placeholder type that
// nothing uses.
namespace Stores {

	internal class Placeholder {
	}
}
