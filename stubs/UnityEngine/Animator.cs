// Stand-in for Unity's Animator: it runs an animator-controller file, its states with their StateMachineBehaviours and its transitions on parameters.
//
// The controller file format (Assets/Resources/<name>.json):
//   {
//     "parameters": { "ServingCount": "int", "DoorIsBlocked": "bool", "IsUnderConstruction": "trigger" },
//     "states": [ { "name": "Empty", "behaviours": [ "CounterEmptyStateBehaviour" ] }, { "name": "InUse" },
//                 { "name": "Full", "behaviours": [ { "type": "CounterStateBehaviour", "ctaStateName": "cta_full" } ] } ],
//     "transitions": [ { "from": "Empty", "to": "InUse", "when": [ "ServingCount > 0" ] },
//                      { "from": "Any", "to": "Empty", "when": [ "!DoorIsBlocked", "ServingCount == 0" ] },
//                      { "from": "Deliver", "to": "Idle", "after": 0.5 } ]
//   }
// The first state is where the animator starts. A condition is a trigger or a bool ("Name", "!Name") or
// an int compared with a number (>, <, ==, !=); a transition is taken when all of its conditions hold, at
// most one a frame, and a trigger that it takes is used up. "after" is an exit time: the seconds that the state
// plays before the transition may be taken. A behaviour is a StateMachineBehaviour class
// by name, or an object naming its "type" with the values of its fields or properties, private ones too (an
// object value fills a class by its public fields and constructor); each animator has its own instances.
// A transition from "Any" is not taken into the state that is already current. A state may name the sub-state machine
// it belongs to ("machine"); the controller's "machines" list each machine's behaviours, which hear OnStateMachineEnter
// and OnStateMachineExit when a transition crosses into or out of the machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	public struct AnimatorStateInfo {
		internal string _name;

		public int shortNameHash {
			get { return Animator.StringToHash(_name); }
		}

		public bool IsName(string name) {
			return name == _name;
		}
	}

	public class RuntimeAnimatorController : Object {
		internal JsonElement _definition;
	}

	public class StateMachineBehaviour : ScriptableObject {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}

		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
		}

		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) {
		}
	}

	public class Animator : Behaviour {
		class State {
			internal string name;
			internal string machine;
			internal List<StateMachineBehaviour> behaviours;
		}

		RuntimeAnimatorController _controller;
		readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		List<State> _states = new List<State>();
		Dictionary<string, List<StateMachineBehaviour>> _machines = new Dictionary<string, List<StateMachineBehaviour>>();
		State _current;
		float _enteredAt;

		/// <summary>
		/// A new controller starts from its first state on the next frame.
		/// </summary>
		public RuntimeAnimatorController runtimeAnimatorController {
			get { return _controller; }
			set {
				_controller = value;
				_current = null;
				_states = value == null ? new List<State>() : value._definition.GetProperty("states").EnumerateArray().Select(state => new State {
					name = state.GetProperty("name").GetString(),
					machine = state.TryGetProperty("machine", out var machine) ? machine.GetString() : null,
					behaviours = state.TryGetProperty("behaviours", out var behaviours)
						? behaviours.EnumerateArray().Select(MakeBehaviour).ToList()
						: new List<StateMachineBehaviour>()
				}).ToList();
				_machines = value != null && value._definition.TryGetProperty("machines", out var machines)
					? machines.EnumerateArray().ToDictionary(entry => entry.GetProperty("name").GetString(), entry => entry.GetProperty("behaviours").EnumerateArray().Select(MakeBehaviour).ToList())
					: new Dictionary<string, List<StateMachineBehaviour>>();
			}
		}

		internal string CurrentStateName {
			get { return _current?.name; }
		}

		public static int StringToHash(string name) {
			return name == null ? 0 : name.GetHashCode();
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { _name = _current?.name };
		}

		public void SetTrigger(string name) {
			_parameters[name] = true;
		}

		public void SetBool(string name, bool value) {
			_parameters[name] = value;
		}

		public void SetInteger(string name, int value) {
			_parameters[name] = value;
		}

		public int GetInteger(string name) {
			return _parameters.TryGetValue(name, out var value) && value is int number ? number : 0;
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour {
			return _states.SelectMany(state => state.behaviours).Concat(_machines.Values.SelectMany(behaviours => behaviours)).OfType<T>().ToArray();
		}

		internal void Tick() {
			if (_controller == null || _states.Count == 0) {
				return;
			}
			if (_current == null) {
				Enter(_states[0]);
			}
			else if (_controller._definition.TryGetProperty("transitions", out var transitions)) {
				foreach (var transition in transitions.EnumerateArray()) {
					string from = transition.GetProperty("from").GetString();
					var conditions = transition.TryGetProperty("when", out var when) ? when.EnumerateArray().Select(condition => condition.GetString()).ToList() : new List<string>();
					bool played = !transition.TryGetProperty("after", out var after) || Time.time - _enteredAt >= after.GetSingle();
					string to = transition.GetProperty("to").GetString();
					if ((from == _current.name || (from == "Any" && to != _current.name)) && played && conditions.All(Holds)) {
						foreach (var condition in conditions.Where(condition => _parameters.TryGetValue(condition, out var value) && value is bool)) {
							if (IsTrigger(condition)) {
								_parameters[condition] = false;
							}
						}
						Exit();
						Enter(_states.First(state => state.name == to));
						break;
					}
				}
			}
			foreach (var behaviour in _current.behaviours.ToList()) {
				behaviour.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
			}
		}

		void Enter(State state) {
			var previousMachine = _current?.machine;
			if (previousMachine != state.machine) {
				if (previousMachine != null && _machines.TryGetValue(previousMachine, out var left)) {
					left.ForEach(behaviour => behaviour.OnStateMachineExit(this, StringToHash(previousMachine)));
				}
				if (state.machine != null && _machines.TryGetValue(state.machine, out var entered)) {
					entered.ForEach(behaviour => behaviour.OnStateMachineEnter(this, StringToHash(state.machine)));
				}
			}
			_current = state;
			_enteredAt = Time.time;
			foreach (var behaviour in state.behaviours.ToList()) {
				behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
			}
		}

		void Exit() {
			foreach (var behaviour in _current.behaviours.ToList()) {
				behaviour.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			}
		}

		bool IsTrigger(string name) {
			return _controller._definition.GetProperty("parameters").TryGetProperty(name, out var kind) && kind.GetString() == "trigger";
		}

		bool Holds(string condition) {
			var parts = condition.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 1) {
				bool negated = parts[0].StartsWith("!");
				bool value = _parameters.TryGetValue(parts[0].TrimStart('!'), out var set) && set is bool flag && flag;
				return value != negated;
			}
			int current = _parameters.TryGetValue(parts[0], out var number) && number is int integer ? integer : 0;
			int threshold = int.Parse(parts[2]);
			switch (parts[1]) {
				case ">": return current > threshold;
				case "<": return current < threshold;
				case "==": return current == threshold;
				case "!=": return current != threshold;
				default: throw new InvalidOperationException("no condition " + condition);
			}
		}

		const System.Reflection.BindingFlags kMembers = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

		static StateMachineBehaviour MakeBehaviour(JsonElement entry) {
			if (entry.ValueKind == JsonValueKind.String) {
				return (StateMachineBehaviour)Activator.CreateInstance(TypeNamed(entry.GetString()));
			}
			var behaviour = (StateMachineBehaviour)Activator.CreateInstance(TypeNamed(entry.GetProperty("type").GetString()));
			var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() } };
			foreach (var member in entry.EnumerateObject().Where(member => member.Name != "type")) {
				var field = behaviour.GetType().GetField(member.Name, kMembers);
				if (field != null) {
					field.SetValue(behaviour, member.Value.Deserialize(field.FieldType, options));
				}
				else {
					var property = behaviour.GetType().GetProperty(member.Name, kMembers);
					property.SetValue(behaviour, member.Value.Deserialize(property.PropertyType, options));
				}
			}
			return behaviour;
		}

		static Type TypeNamed(string name) {
			return AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !assembly.IsDynamic).SelectMany(assembly => assembly.GetExportedTypes())
				.Single(type => typeof(StateMachineBehaviour).IsAssignableFrom(type) && (type.Name == name || type.FullName == name));
		}

		internal static RuntimeAnimatorController LoadController(string file, string name) {
			using (var json = JsonDocument.Parse(File.ReadAllText(file))) {
				return new RuntimeAnimatorController { name = name, _definition = json.RootElement.Clone() };
			}
		}
	}
}
