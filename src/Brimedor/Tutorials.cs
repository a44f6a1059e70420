/*
 * Tracks tutorial progress. PlayTutorial picks a location's first unfinished rule in
 * Rules.Tutorials and passes its action to VillageController.DoAction. FinishTutorial marks a step
 * done and plays the next one. GameProgress separately records which locations have been viewed.
 */
using System.Collections.Generic;
using TrollsModel.TutorialRules;

namespace Brimedor
{
	/// <summary>
	/// Plays each location's tutorial steps in the order of Rules.Tutorials.
	/// </summary>
	public class Tutorials : ServiceSingleton<Tutorials>
	{
		private readonly List<TutorialRule> finished = new List<TutorialRule>();
		private TutorialRule current;

		public static TutorialRule CurrentTutorial { get { return Instance.current; } }

		public static bool IsCurrentActionId(ActionId id)
		{
			// Returns false rather than failing when no step is current.
			return CurrentTutorial != null && CurrentTutorial.Action.Id == id;
		}

		public static bool IsCurrentTutorialActionId(LocationType location, ActionId id)
		{
			return IsCurrentActionId(id) && CurrentTutorial.Location == location;
		}

		/// <summary>
		/// The location's first step not yet finished becomes current, and its action runs.
		/// </summary>
		public void PlayTutorial(LocationType location)
		{
			// Rules are searched in list order. For example, once the wall step is finished the
			// speed-up step is chosen; when all are finished, current becomes null.
			current = Rules.Tutorials.FindFirstOrDefault(tutorial => tutorial.Location == location && !finished.Contains(tutorial));
			if (current != null)
			{
				VillageController.DoAction(current, current.Action);
			}
		}

		public void FinishTutorial(TutorialRule tutorial)
		{
			finished.Add(tutorial);
			// Cleared first, so current stays null when the location has no steps left.
			current = null;
			PlayTutorial(tutorial.Location);
		}
	}

	public class GameProgress : ServiceSingleton<GameProgress>
	{
		public HashSet<LocationType> LocationsViewed = new HashSet<LocationType>();

		public void AddLocationViewed(LocationType location)
		{
			// The HashSet ignores repeated locations.
			LocationsViewed.Add(location);
		}
	}
}
