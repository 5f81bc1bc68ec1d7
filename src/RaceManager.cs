/*
 * Tracks the player's single active race. Starting a race first ends any unfinished one, and
 * ending a race reports analytics, updates the stored best stats and credits gold. RaceChanged
 * fires on every assignment to CurrentRace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALTETECShared;
public class RaceManager : SaveableClass {
	
    private Race current;
	public List<BestStats> bestStats;
	
    public RaceManager() {
		// There is one BestStats entry per RaceMap name, so the list's count equals the number of
		// maps.
		var length = Enum.GetNames(typeof(RaceMap)).Length;
		
		bestStats = new List<BestStats>();

		for (int i = 0; i < length; i++) {
			bestStats.Add(new BestStats());
		}
	}
	
	public event Action<RaceManager, Race> RaceChanged;
	
	public Race CurrentRace {
		get { return current; }
		private set {
			current = value;
			if(RaceChanged != null){
				RaceChanged(this, current);
			}
		}
	}

	public Race StartRace()
    {
		// An unfinished race goes through AbortRace before it is replaced, so its stats and gold
		// still get applied.
		if(CurrentRace != null && CurrentRace.Status != RaceState.Finished){
			AbortRace();
		}

		CurrentRace = new Race(DataModel.Inventory.CurrentCar);

		UserActionsManager.Instance.Reset();

		Hashtable parameters = new Hashtable();
		parameters.Add("control", Constants.Default.controllType.ToString());
		parameters.Add("camera", Constants.Default.GameCameraSettings.ToString());
		WellalorAnalytics.Report("Players Data", parameters);

		return CurrentRace;
	}
	
	public void ExitRace(){
		if(CurrentRace == null){
			throw new Exception("Race is not created");
		}
		
		// Only calls Race.Abort here; stats and gold are applied in AbortRace.
		CurrentRace.Abort();
	}
	
	public Race AbortRace(){
		if(CurrentRace == null){
			throw new Exception("Race is not created");
		}
		// Returning early for a finished race keeps stats and gold from being applied twice.
		if(CurrentRace.Status == RaceState.Finished){
			return CurrentRace;
		}
		
		CurrentRace.Finish();

		GameAnalyticsEvents.ReportFinalDistance((int)CurrentRace.Distance);
		GameAnalyticsEvents.ReportFinalPoints(CurrentRace.PointsWithBonus);

		var best = BestResultForMap(CurrentRace.Id);
		var hasChanged = best.UpdateStats(CurrentRace);
		// The manager is marked as changed only when UpdateStats reports a difference.
		if(hasChanged){
			MarkAsChanged();
		}

		DataModel.PlayerInfo.Gold += CurrentRace.Gold;

		return CurrentRace;
	}
	
	public void PauseRace(bool pause){
		CurrentRace.Pause(pause);
	}
	
	public override string keyToSave { 
		get { return "raceManager"; } 
	}
	
	public BestStats BestResultForMap(string map){
		// The map argument is not consulted, so every call gets the first entry.
		return bestStats[0];
	}
	
	public static string MapForResult(int map){
		return MapForResult((RaceMap)map);
	}
	
	public static string MapForResult(RaceMap map){
		return "City_DAY";
	}
}
