// A stand-in for the game's random-map host, which can't be had here. It builds no map: it holds
// the members that RMScript calls and records what the script asks for, so that a run can be read
// and a test can check it. Game data comes back as plain values made from the player's civ and
// the arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public abstract class RandomMap {
    /// <summary>The map variables, by name, as text; the start and the tests fill them.</summary>
    public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();

    /// <summary>Every call that is not a trigger's condition or effect, in call order.</summary>
    public readonly List<string> Lines = new List<string>();

    public readonly List<Trigger> Triggers = new List<Trigger>();
    public readonly TechIds TechTreeId = new TechIds();
    public readonly string region = "stand-in";
    public string StatusText { get; private set; }

    private readonly List<(int Team, int Civ, bool Human)> _players = new List<(int, int, bool)>();
    private Trigger _current;
    private int _armies;

    public abstract void Main();

    public T VariableGet<T>(string name, T defaultValue) {
        return Variables.TryGetValue(name, out var text)
            ? (T) Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture)
            : defaultValue;
    }

    #region Players

    /// <summary>Reads one line per player slot, from player 0: "team civ human|ai".</summary>
    public void InitializeFromScenario(string path) {
        Record(nameof(InitializeFromScenario), path);
        foreach (var line in File.ReadAllLines(path)) {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3)
                _players.Add((int.Parse(parts[0]), int.Parse(parts[1]), parts[2] == "human"));
        }
    }

    public int cNumberPlayers => _players.Count;
    public int GetPlayerTeam(int player) => _players[player].Team;
    public bool IsPlayerHuman(int player) => _players[player].Human;
    public bool UtilsCH_IsCivMatching(int player, int civ) => _players[player].Civ == civ;

    #endregion

    #region Game data

    public int RandInt(int min, int max) => Random.Shared.Next(min, max + 1);
    public string GetRandomUnit(int player, EnumGameOfUnit stage) => $"Civ{_players[player].Civ}_{stage}Unit";

    public List<string> UtilsCH_GetMilitaryByAttackType(int player, UnitAttackInfo attack) {
        return new List<string> {$"Civ{_players[player].Civ}_{attack}"};
    }

    public string UtilsCH_GetFortress(int player) => $"Civ{_players[player].Civ}_Fortress";
    public string UtilsCH_GetGuardtower(int player) => $"Civ{_players[player].Civ}_Guardtower";

    public int UtilsCH_GetMiscTechByTypeAndAge(int player, MiscTechType type, int age) {
        return _players[player].Civ * 1000 + (int) type * 10 + age;
    }

    public int UtilsCH_GetAgeTechID(int player, int age) => _players[player].Civ * 1000 + 100 + age;

    #endregion

    #region Recorded calls

    public void Info(string text) => Record(nameof(Info), text);
    public void Error(string text) => Record(nameof(Error), text);

    public void SetStatusText(string text, float progress = 1f) {
        StatusText = text;
        Record(nameof(SetStatusText), text, progress);
    }

    public void UtilsGT_PreInit() => Record(nameof(UtilsGT_PreInit));
    public void UtilsGT_Init() => Record(nameof(UtilsGT_Init));
    public void AddObjectReplacement(string from, string to) => Record(nameof(AddObjectReplacement), from, to);
    public void GetTerrain(string name) => Record(nameof(GetTerrain), name);
    public void SetSkipBeautify(bool skip) => Record(nameof(SetSkipBeautify), skip);
    public void PlaceExternalObjects(Class tag) => Record(nameof(PlaceExternalObjects), tag.Name);
    public void SetDayNigthCycle(bool isRepeat) => Record(nameof(SetDayNigthCycle), isRepeat);
    public void SetMapLighting(bool isRepeat) => Record(nameof(SetMapLighting), isRepeat);
    public void ModifyGuardians(bool isLegendary) => Record(nameof(ModifyGuardians), isLegendary);

    public int CreateArmy(int player, string name) {
        Record(nameof(CreateArmy), player, name, _armies);
        return _armies++;
    }

    public string UtilsAH_ConvertAreaToTriggerString(string area) => "area:" + area;

    public void UtilsCT_ModifyUnitDPS(int player, List<string> units, float dps1, float dps2, float dps3,
        float dps4, bool melee = true) {
        Record(nameof(UtilsCT_ModifyUnitDPS), player, units, dps1, dps2, dps3, dps4, melee);
    }

    public void UtilsCT_SetDPSPopCheckToggle(float step, List<string> units, int player, int humanPlayer,
        int population, bool melee = true) {
        Record(nameof(UtilsCT_SetDPSPopCheckToggle), step, units, player, humanPlayer, population, melee);
    }

    public void UtilsCT_ModifyUnitHealth(int player, string unit, float health) {
        Record(nameof(UtilsCT_ModifyUnitHealth), player, unit, health);
    }

    public void UtilsCT_ModifyUnitRangedDPS(int player, string unit, float dps1, float dps2, float dps3,
        float dps4) {
        Record(nameof(UtilsCT_ModifyUnitRangedDPS), player, unit, dps1, dps2, dps3, dps4);
    }

    public void UtilsCH_UpgradeTech(int player, TechLevelSet techLevel, float time) {
        Record(nameof(UtilsCH_UpgradeTech), player, techLevel.Age, time);
    }

    private void Record(string call, params object[] args) => Lines.Add(Text(call, args));

    private static string Text(string call, object[] args) {
        return string.Join(" ", args.Select(arg => arg is IEnumerable items && !(arg is string)
            ? "[" + string.Join(", ", items.Cast<object>()) + "]"
            : Convert.ToString(arg, CultureInfo.InvariantCulture)).Prepend(call));
    }

    #endregion

    #region Triggers

    public int CreateTrigger(string name, bool active = true, bool loop = false, bool runImmediately = false,
        int priority = 0) {
        _current = new Trigger {Name = name, Active = active, Loop = loop};
        Triggers.Add(_current);
        return Triggers.Count - 1;
    }

    public void SwitchToTrigger(int triggerId) => _current = Triggers[triggerId];

    private void Add(string call, params object[] args) => _current.Lines.Add(Text(call, args));

    public void TriggerCondition_Timer(float seconds) => Add(nameof(TriggerCondition_Timer), seconds);

    public void TriggerCondition_PlayerUnitCount(int player, string unit, string nCompare, int count) {
        Add(nameof(TriggerCondition_PlayerUnitCount), player, unit, nCompare, count);
    }

    public void TriggerCondition_QuestVarCheck(string name, string compare, int value) {
        Add(nameof(TriggerCondition_QuestVarCheck), name, compare, value);
    }

    public void TriggerEffect_QuestVarSet(string name) => Add(nameof(TriggerEffect_QuestVarSet), name);
    public void TriggerEffect_FireEvent(int triggerId) => Add(nameof(TriggerEffect_FireEvent), Triggers[triggerId].Name);

    public void TriggerEffect_SetTechStatus(int player, int tech, int status) {
        Add(nameof(TriggerEffect_SetTechStatus), player, tech, (TechStatus) status);
    }

    public void TriggerEffect_ForbidAndDisableUnit(int player, string unit) {
        Add(nameof(TriggerEffect_ForbidAndDisableUnit), player, unit);
    }

    public void TriggerEffect_UnforbidAndEnableUnit(int player, string unit) {
        Add(nameof(TriggerEffect_UnforbidAndEnableUnit), player, unit);
    }

    public void TriggerEffect_ArmyDeploy(int player, int army, string unit, string location) {
        Add(nameof(TriggerEffect_ArmyDeploy), player, army, unit, location);
    }

    public void TriggerEffect_FlareMinimap(int player, float duration, string location) {
        Add(nameof(TriggerEffect_FlareMinimap), player, duration, location);
    }

    public void TriggerEffect_GrantResources(int player, string resource, int amount) {
        Add(nameof(TriggerEffect_GrantResources), player, resource, amount);
    }

    #endregion

    #region Wave spawns: each creates its own trigger, with a timer condition for the delay

    public void UtilsWA_SpawnPatrol(float nDelay, int player, List<UnitDataSet> units, List<string> waypoints,
        List<string> endWaypoints) {
        Spawn(nameof(UtilsWA_SpawnPatrol), nDelay, player, units, "waypoints", waypoints, "end", endWaypoints);
    }

    public void UtilsWA_SpawnTransport(float nDelay, int player, string boat, List<UnitDataSet> units,
        List<string> waypoints, List<string> unloadWaypoints, List<string> endWaypoints) {
        Spawn(nameof(UtilsWA_SpawnTransport), nDelay, player, units, "boat", boat, "waypoints", waypoints,
            "unload", unloadWaypoints, "end", endWaypoints);
    }

    public void UtilsWA_ConditionalSpawnPatrol(float nDelay, int player, List<UnitDataSet> units, int numOfLoop,
        float loopInterval, Action<int> addConditions, List<string> waypoints, List<string> endWaypoints) {
        addConditions(Spawn(nameof(UtilsWA_ConditionalSpawnPatrol), nDelay, player, units, "loops", numOfLoop,
            "every", loopInterval, "waypoints", waypoints, "end", endWaypoints));
    }

    public void UtilsWA_ConditionalSpawnPatrolLoop(float nDelay, int player, List<UnitDataSet> units, int upTo,
        float upToDelay, Action<int> addConditions, List<string> waypoints, List<string> endWaypoints,
        float loopInterval) {
        addConditions(Spawn(nameof(UtilsWA_ConditionalSpawnPatrolLoop), nDelay, player, units, "upTo", upTo,
            "upToDelay", upToDelay, "every", loopInterval, "waypoints", waypoints, "end", endWaypoints));
    }

    private int Spawn(string call, float nDelay, int player, List<UnitDataSet> units, params object[] route) {
        var id = CreateTrigger($"Spawn{Triggers.Count}_P{player}");
        TriggerCondition_Timer(nDelay);
        var army = units.Select(u => $"{u.UnitType} x{u.UnitCount} (max {u.MaintainCount})");
        Add(call, new object[] {"player", player, "units", army}.Concat(route).ToArray());
        return id;
    }

    #endregion
}

public class Trigger {
    public string Name;
    public bool Active;
    public bool Loop;
    public readonly List<string> Lines = new List<string>();
}

/// <summary>Gives each tech name a number of its own, in the order the names are first asked for.</summary>
public class TechIds {
    private readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

    public int this[string name] => _ids.TryGetValue(name, out var id) ? id : _ids[name] = 5000 + _ids.Count;
}

public class Class {
    public readonly string Name;

    public Class(string name) {
        Name = name;
    }
}

public class ClassDistanceConstraint {
    public ClassDistanceConstraint(string name, Class constrained, float distance) {
    }
}

public class TechLevelSet {
    public readonly int Age;

    public TechLevelSet(int age) {
        Age = age;
    }
}

public class UnitDataSet {
    public string UnitType;
    public int UnitCount;
    public int MaintainCount;
}

public enum TechStatus {
    CanResearch
}

public enum UnitAttackInfo {
    Melee,
    Ranged
}

public enum MiscTechType {
    TechWAL,
    TechTOW
}

public enum EnumGameOfUnit {
    Early,
    Mid,
    Late
}
