// Stand-in for UnityEngine's RuntimePlatform (not the real engine): the Unity 4.x desktop names with their values.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		LinuxPlayer = 13,
	}
}
