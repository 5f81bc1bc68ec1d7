/*
 * Tracks one race: distance and near misses add up only while Running, and Gold and
 * PointsWithBonus are recomputed from them on each read. BestStats keeps the best distance and
 * points across races.
 */
using Constants;

public enum RaceState {
	Running,
	Paused,
	Aborted,
	Finished
}

public enum RaceMap {
	City_DAY
}

public class Race {
	int nearMisses;

	public Race(string car) {
		Status = RaceState.Running;
	}

	public RaceState Status { get; private set; }
	public float Distance { get; private set; }

	public string Id {
		get { return RaceManager.MapForResult(RaceMap.City_DAY); }
	}

	/// <summary>
	/// The cast truncates only the distance part before near misses are added; the tests expect
	/// 1000 m and two near misses to give 1000 × 0.1 × 15 + 2 × 5 = 1510.
	/// </summary>
	public int PointsWithBonus {
		get { return (int)(Distance * Default.DISTANCE_MULTIPLIER * Default.DISTANCE_SCORE_MULTIPLIER) + nearMisses * Default.NEAR_MISS_SCORE_MULTIPLIER; }
	}

	public int Gold {
		get { return (int)(Distance * Default.DISTANCE_MULTIPLIER * Default.DISTANCE_MULTIPLIER_MONEY) + nearMisses * Default.NEAR_MISS_MONEY; }
	}

	// What the driving code reports counts only while the race runs.
	public void Drive(float meters) {
		if (Status == RaceState.Running) Distance += meters;
	}

	public void NearMiss() {
		if (Status == RaceState.Running) nearMisses++;
	}

	public void Pause(bool pause) {
		// Once Aborted or Finished, pausing or resuming leaves Status unchanged.
		if (Status == RaceState.Running || Status == RaceState.Paused) {
			Status = pause ? RaceState.Paused : RaceState.Running;
		}
	}

	public void Abort() {
		Status = RaceState.Aborted;
	}

	public void Finish() {
		Status = RaceState.Finished;
	}
}

public class BestStats {
	public float distance;
	public int points;

	// Keeps the higher values; says whether either rose.
	public bool UpdateStats(Race race) {
		var rose = false;
		// Each best is checked on its own: best 500 m and 2000 points, race 800 m and 1500 points,
		// gives 800 and 2000 and returns true.
		if (race.Distance > distance) { distance = race.Distance; rose = true; }
		var racePoints = race.PointsWithBonus;
		if (racePoints > points) { points = racePoints; rose = true; }
		return rose;
	}
}
