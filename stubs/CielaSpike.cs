// Stand-in for the CielaSpike threading library: src only has `using CielaSpike;` and calls
// nothing of it, so the namespace holds one (empty) type for the directive to resolve.
namespace CielaSpike
{
	public enum TaskState { }
}
