// Stand-in for Rewired's ReInput and Player (not the real product): each player reads its actions (buttons)
// and axes by name from state that the host sets through the stand-in-only setters. A button change made
// between two frames becomes a Down for one frame, from the next BeginFrame to its EndFrame (EngineLoop calls
// them next to Input's). GetAxisPrev is the axis value at the end of the previous frame. Names are
// case-sensitive; an action or axis the host never set reads false or 0.
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public sealed class PlayerHelper
		{
			readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

			/// <summary>The player with that id, made on first use.</summary>
			public Player GetPlayer(int playerId) {
				Player p;
				if (!players.TryGetValue(playerId, out p)) {
					p = new Player(playerId);
					players.Add(playerId, p);
				}
				return p;
			}

			internal IEnumerable<Player> All { get { return players.Values; } }

			// The players live as long as the program (the game keeps them), so a reset empties their state instead.
			internal void Clear() { foreach (Player p in players.Values) p.Clear(); }
		}

		static readonly PlayerHelper helper = new PlayerHelper();

		public static PlayerHelper players { get { return helper; } }

		/// <summary>Start of a frame: button changes since the last frame become this frame's Down.</summary>
		internal static void BeginFrame() {
			foreach (Player p in helper.All) p.BeginFrame();
		}

		/// <summary>End of a frame: Down is over; the axes' values become the previous values.</summary>
		internal static void EndFrame() {
			foreach (Player p in helper.All) p.EndFrame();
		}

		/// <summary>Empties every player's state and joysticks.</summary>
		internal static void ResetState() {
			helper.Clear();
		}
	}

	public class Player
	{
		public sealed class ControllerHelper
		{
			readonly List<Joystick> joysticks = new List<Joystick>();
			Controller lastActive;

			public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }

			public int joystickCount { get { return joysticks.Count; } }

			/// <summary>The controller the host last marked active; null when none.</summary>
			public Controller GetLastActiveController() { return lastActive; }

			/// <summary>Stand-in-only: connects a joystick to the player.</summary>
			public void AddJoystick(Joystick joystick) {
				if (!joysticks.Contains(joystick)) joysticks.Add(joystick);
			}

			/// <summary>Stand-in-only: disconnects a joystick (it stops being the last active controller).</summary>
			public void RemoveJoystick(Joystick joystick) {
				joysticks.Remove(joystick);
				if (lastActive == joystick) lastActive = null;
			}

			/// <summary>Stand-in-only: marks the controller the player used last (null for none).</summary>
			public void SetLastActiveController(Controller controller) { lastActive = controller; }

			internal void Clear() { joysticks.Clear(); lastActive = null; }
		}

		readonly ControllerHelper controllerHelper = new ControllerHelper();
		readonly HashSet<string> held = new HashSet<string>();
		readonly HashSet<string> pendingDown = new HashSet<string>();
		readonly HashSet<string> down = new HashSet<string>();
		readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		readonly Dictionary<string, float> prevAxes = new Dictionary<string, float>();

		internal Player(int id) {
			this.id = id;
		}

		public int id { get; private set; }

		public ControllerHelper controllers { get { return controllerHelper; } }

		public float GetAxis(string actionName) { return Read(axes, actionName); }

		public float GetAxisPrev(string actionName) { return Read(prevAxes, actionName); }

		public bool GetButtonDown(string actionName) { return actionName != null && down.Contains(actionName); }

		public bool GetAnyButtonDown() { return down.Count > 0; }

		/// <summary>Stand-in-only: presses or releases the action's button.</summary>
		public void SetButton(string actionName, bool pressed) {
			if (pressed) {
				if (held.Add(actionName)) pendingDown.Add(actionName);
			} else {
				held.Remove(actionName);
			}
		}

		/// <summary>Stand-in-only: sets the axis value (read by GetAxis at once).</summary>
		public void SetAxis(string actionName, float value) { axes[actionName] = value; }

		static float Read(Dictionary<string, float> d, string name) {
			float v;
			return name != null && d.TryGetValue(name, out v) ? v : 0f;
		}

		internal void Clear() {
			controllerHelper.Clear();
			held.Clear();
			pendingDown.Clear();
			down.Clear();
			axes.Clear();
			prevAxes.Clear();
		}

		internal void BeginFrame() {
			down.Clear();
			down.UnionWith(pendingDown);
			pendingDown.Clear();
		}

		internal void EndFrame() {
			down.Clear();
			prevAxes.Clear();
			foreach (KeyValuePair<string, float> kv in axes) prevAxes[kv.Key] = kv.Value;
		}
	}
}
