/*
 * Queues every timed army of a scripted scenario at start-up. StartQuestArmies first turns three
 * named areas into trigger strings held in fields. It then schedules boat-borne armies for player
 * 3 and staggered land waves for players 4 and 5. Outside elite mode it also adds a resource-grant
 * trigger for player 1. SpawnStarterQuestArmy and TransportArmy read those fields each time they
 * are called, so the fields must be set before either runs, and each single-army overload just
 * wraps one set in a list. Player9Spawns reassigns two of the same fields and schedules looping
 * armies for player 9.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	
	private void StartQuestArmies()
	{
		// These are resolved once and stored because TransportArmy and SpawnStarterQuestArmy read
		// them on every call below; each call puts the string current at that moment into its own
		// waypoint list.
		_locQuestAreaC = UtilsAH_ConvertAreaToTriggerString("Quest_Area_C");
		_allyLocation = UtilsAH_ConvertAreaToTriggerString("Quest_Area_E");
		_unloadLocation = UtilsAH_ConvertAreaToTriggerString("Quest_Area_D");
		
		
		// NEW QUEST ARMY & TRIGGERS
		// PLAYER 3
		UnitDataSet tempArmy = GetRandomArmy(3, RandInt(1, 3), 3);
		// Player 3's first army goes by boat instead of on foot; TransportArmy always ships for
		// player 3, the same id passed to GetRandomArmy here.
		TransportArmy(tempArmy,60f);
		// A second, mixed shipment for player 3 holds one untagged army plus one tagged Mid and
		// one tagged Late, all sent together at 620.
		List<UnitDataSet> tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(3, RandInt(3, 5), 10),
			GetRandomArmy(3, RandInt(2, 4), 10, EnumGameOfUnit.Mid),
			GetRandomArmy(3, RandInt(1, 2), 10, EnumGameOfUnit.Late),
		};
		TransportArmy(tempListArmy,620f);

		// NEW QUEST ARMY
		// PLAYER 4
		int owningPlayerId = 4;
		
		// Player 4's opening wave has three armies, and its delay depends on elite mode: 600 when
		// _bIsElite is set, otherwise 90.
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(5, 10), 20),
			GetRandomArmy(owningPlayerId, RandInt(5, 10), 20),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId,tempListArmy, _bIsElite ? 600f : 90f);

		// Ten single armies follow at 60-unit steps from 60 to 600, and their RandInt range grows:
		// RandInt(1, 2) at 60, RandInt(3, 5) from 120 to 300, then RandInt(5, 7) from 360 to 600.
		// In elite mode the opening wave and the last single army both land at 600.
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(1, 2), 10);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 60f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 120f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 180f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 240f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 300f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 360f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 420f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 480f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 540f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 600f);
		
		// Player 5 gets the same opening wave and the same ten-step ladder as player 4, but
		// SpawnStarterQuestArmy routes it through Quest_Area_B and Player3 instead.
		owningPlayerId = 5;
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(5, 10), 20),
			GetRandomArmy(owningPlayerId, RandInt(5, 10), 20),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 20, EnumGameOfUnit.Mid),
		};
		// Only outside elite mode, this adds a trigger that grants player 1 1000 each of food,
		// wood, stone and gold. Its conditions are that player 1 has at most 40 AbstractVillager
		// units and a 600 timer. The opening wave is then spawned early, at 90.
		if(_bIsElite == false)
		{
			CreateTrigger("HelpMid", true, true, false, 4);
			TriggerCondition_PlayerUnitCount(1, "AbstractVillager", "<=", 40);
			TriggerCondition_Timer(600f);
			TriggerEffect_GrantResources(1, "food", 1000);
			TriggerEffect_GrantResources(1, "wood", 1000);
			TriggerEffect_GrantResources(1, "stone", 1000);
			TriggerEffect_GrantResources(1, "gold", 1000);
			SpawnStarterQuestArmy(owningPlayerId,tempListArmy, 90f);
		}
		else
		{
			// Elite mode skips the resource trigger and holds the opening wave back to 600.
			SpawnStarterQuestArmy(owningPlayerId,tempListArmy, 600f);
		}
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(1, 2), 10);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 60f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 120f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 180f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 240f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(3, 5), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 300f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 360f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 420f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 480f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 540f);
		tempArmy = GetRandomArmy(owningPlayerId, RandInt(5, 7), 20);
		SpawnStarterQuestArmy(owningPlayerId, tempArmy, 600f);

		// 11 MINUTES WAVES
		owningPlayerId = 4;
		// Player 4 gets two-army waves at 660, 780 and 880, and 660 is 11 × 60, matching the
		// heading. Each list is built anew, so every wave draws its own random counts.
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(10, 15), 30),
			GetRandomArmy(owningPlayerId, RandInt(7, 10), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 660f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(10, 15), 30),
			GetRandomArmy(owningPlayerId, RandInt(7, 10), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 780f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(10, 15), 30),
			GetRandomArmy(owningPlayerId, RandInt(7, 10), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 880f);
		// Player 5 repeats the same three waves at the same delays.
		owningPlayerId = 5;
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(10, 15), 30),
			GetRandomArmy(owningPlayerId, RandInt(7, 10), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 660f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(10, 15), 30),
			GetRandomArmy(owningPlayerId, RandInt(7, 10), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 780f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(10, 15), 30),
			GetRandomArmy(owningPlayerId, RandInt(7, 10), 20, EnumGameOfUnit.Mid),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 880f);

		// 15 MINUTES WAVES
		owningPlayerId = 4;
		// A siege-only army from GetRandomSiegeArmy opens this phase at 950, ahead of the larger
		// six-army waves at 1000, 1100 and 1130.
		tempListArmy = new List<UnitDataSet>(){
			GetRandomSiegeArmy(owningPlayerId, RandInt(2, 4), 10),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 950f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 1000f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 1100f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 1130f);
		
		// Player 5 mirrors player 4's siege wave and six-army waves with identical delays.
		owningPlayerId = 5;
		tempListArmy = new List<UnitDataSet>(){
			GetRandomSiegeArmy(owningPlayerId, RandInt(2, 4), 10),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 950f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 1000f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 1100f);
		tempListArmy = new List<UnitDataSet>(){
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(3, 5), 30),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(2, 4), 30, EnumGameOfUnit.Mid),
			GetRandomArmy(owningPlayerId, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		SpawnStarterQuestArmy(owningPlayerId, tempListArmy, 1130f);
	}
	
	
	/// <summary>
	/// Wraps one army in a one-element list so both overloads share the same routing code.
	/// </summary>
	private void SpawnStarterQuestArmy(int playerId, UnitDataSet thisUnit, float nDelay)
	{
		SpawnStarterQuestArmy(playerId, new List<UnitDataSet>(){thisUnit}, nDelay);
	}
	
	private void SpawnStarterQuestArmy(int playerId, List<UnitDataSet> units, float nDelay)
	{
		
		// The area pair is chosen by player id alone: 4 maps to Quest_Area_A and Player2, and any
		// other id maps to Quest_Area_B and Player3. For example, id 5 gives waypoints [Player3,
		// Quest_Area_B].
		string placeWaypoint = UtilsAH_ConvertAreaToTriggerString(playerId == 4 ? "Quest_Area_A" : "Quest_Area_B");
		string destinationWaypoint = UtilsAH_ConvertAreaToTriggerString(playerId == 4 ? "Player2" : "Player3");

		// The destination area comes first in the list and the place area second. The end list
		// reads _allyLocation as it stands at this call, so it depends on which start-up method
		// last set that field.
		List<string> waypoints = new List<string>(){destinationWaypoint,placeWaypoint};
		List<string> endWaypoint = new List<string>(){_allyLocation};
		
		UtilsWA_SpawnPatrol(nDelay, playerId, units, waypoints,  endWaypoint);

	}
	
	/// <summary>
	/// Same one-element wrapping as the patrol overload, so single shipments and list shipments
	/// take one path.
	/// </summary>
	private void TransportArmy(UnitDataSet thisUnit, float nDelay)
	{
		TransportArmy(new List<UnitDataSet>(){thisUnit}, nDelay);
	}
	
	private void TransportArmy(List<UnitDataSet> units, float nDelay)
	{
		// _bIsRepeat selects the boat unit name: No_Civ_UtilityBoat when false, CustomShip when
		// true.
		string boatName = !_bIsRepeat ? "No_Civ_UtilityBoat" : "CustomShip";
		List<string> waypoints = new List<string>(){_locQuestAreaC};
		List<string> unloadWaypoints = new List<string>(){_unloadLocation};
		List<string> endWaypoint = new List<string>(){_allyLocation};
		// Player id 3 is fixed here, so every transport belongs to player 3 whatever army is
		// passed. The route runs through _locQuestAreaC, unloads at _unloadLocation and ends at
		// _allyLocation, and all three are fields set by the start-up methods.
		UtilsWA_SpawnTransport(nDelay, 3,  boatName, units, waypoints, unloadWaypoints, endWaypoint);
	}
	
	/// <summary>
	/// Sets _locQuestAreaC and _allyLocation but leaves _unloadLocation alone. It points
	/// _allyLocation at Quest_Area_D where StartQuestArmies uses Quest_Area_E, so any transport or
	/// patrol queued after this call ends at Quest_Area_D.
	/// </summary>
	private void Player9Spawns()
	{
		_locQuestAreaC = UtilsAH_ConvertAreaToTriggerString("Quest_Area_C");
		_allyLocation = UtilsAH_ConvertAreaToTriggerString("Quest_Area_D");
		
		List<UnitDataSet> tempListArmy = new List<UnitDataSet>()
		{
			GetRandomArmy(9, RandInt(2, 4), 10),
			GetRandomArmy(9, RandInt(2, 4), 10),
		};
		// The delays in this method are 7 × 60 = 420, then 500, then 10 × 60 = 600, then 12 × 60 =
		// 720. The first three sets go to Player9SpawnPatrolLimitedLoopArmy, each with its own two
		// trailing values.
		Player9SpawnPatrolLimitedLoopArmy(7f * 60f, tempListArmy, 30f, 3);
		
		tempListArmy = new List<UnitDataSet>()
		{
			GetRandomArmy(9, RandInt(3, 5), 15),
			GetRandomArmy(9, RandInt(1, 4), 10, EnumGameOfUnit.Mid),
		};
		Player9SpawnPatrolLimitedLoopArmy(500f, tempListArmy, 30f, 4);
		tempListArmy = new List<UnitDataSet>()
		{
			GetRandomArmy(9, RandInt(4, 7), 20),
			GetRandomArmy(9, RandInt(2, 5), 15, EnumGameOfUnit.Mid),
			GetRandomArmy(9, RandInt(1, 5), 10, EnumGameOfUnit.Late),
		};
		Player9SpawnPatrolLimitedLoopArmy(10f * 60, tempListArmy, 25f, 4);
		tempListArmy = new List<UnitDataSet>()
		{
			GetRandomArmy(9, RandInt(1, 3), 50),
			GetRandomArmy(9, RandInt(1, 3), 50),
			GetRandomArmy(9, RandInt(1, 3), 50),
			GetRandomArmy(9, RandInt(1, 3), 40, EnumGameOfUnit.Mid),
			GetRandomArmy(9, RandInt(1, 3), 40, EnumGameOfUnit.Mid),
			GetRandomArmy(9, RandInt(1, 3), 40, EnumGameOfUnit.Mid),
			GetRandomArmy(9, RandInt(1, 2), 20, EnumGameOfUnit.Late),
		};
		// The largest set has seven armies, each drawn from RandInt(1, 3) or RandInt(1, 2). It
		// goes to Player9SpawnPatrolLoopArmy, which takes one more argument, 600, than the
		// limited-loop calls above.
		Player9SpawnPatrolLoopArmy(12 * 60, tempListArmy, 40f, 15, 600f);
	}
}
