using System.Collections.Generic;

public class UserActionsManager {
	public static readonly UserActionsManager Instance = new UserActionsManager();

	// The player's actions of the current race.
	readonly List<string> actions = new List<string>();

	public void Reset() {
		actions.Clear();
	}
}
