// Stand-in for uGUI's UnityEngine.EventSystems and UnityEngine.Events types (not the real product): only the
// types that src names; no events are dispatched.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public interface IEventSystemHandler
	{
	}

	public interface ICancelHandler : IEventSystemHandler
	{
	}
}
