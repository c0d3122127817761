using System;
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// Plays the game's tutorials from the game context, by tutorial id. A tutorial plays its steps
	/// in order; a step starts its actions one after another, each once the one before has
	/// finished loading and met its exit condition, and when the last has met it, ends them all,
	/// the last first. A tutorial plays once.
	/// </summary>
	public class TutorialManager : GameContextModel<ProtobufDictionary<int, TutorialMessage>, TutorialManager>
	{
		private readonly HashSet<int> _playedTutorialIds = new HashSet<int>();
		private bool _isPlaying;

		/// <summary>
		/// Whether the tutorial started; a started tutorial takes over the screen. None starts
		/// while one plays, nor one that has played or that the game context does not have.
		/// </summary>
		public bool PlayTutorial(int tutorialId)
		{
			TutorialMessage tutorial;
			if (_isPlaying || Data == null || _playedTutorialIds.Contains(tutorialId) || !Data.data.TryGetValue(tutorialId, out tutorial))
			{
				return false;
			}
			_playedTutorialIds.Add(tutorialId);
			_isPlaying = true;
			StartCoroutine(Play(tutorial));
			return true;
		}

		public bool IsUserInTutorial()
		{
			return _isPlaying;
		}

		private IEnumerator Play(TutorialMessage tutorial)
		{
			foreach (var step in tutorial.steps)
			{
				var startedActions = new List<ITutorialAction>();
				foreach (var actionMessage in step.actions)
				{
					var action = (ITutorialAction)Activator.CreateInstance(Type.GetType(actionMessage.actionClassName));
					action.LoadFromMessage(actionMessage);
					action.OnActionStarted();
					startedActions.Insert(0, action);
					while (!action.IsFinishedLoading() || !action.IsExitConditionMet())
					{
						yield return null;
					}
				}
				foreach (var action in startedActions)
				{
					action.OnActionEnded();
				}
			}
			_isPlaying = false;
		}
	}
}
