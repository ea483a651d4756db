using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// Each test runs RMScript.Main() on the stand-in host, as the start does, and reads what it recorded.
public class RMScriptTests {
    // The shipped scenario: 1 human, 2 an allied AI, 3 to 9 AI on team 1, player 5 of civ 5.
    private static readonly string QuestScenario = Path.Combine(AppContext.BaseDirectory, "quest.txt");

    private static RMScript Run(params string[] variables) {
        var script = new RMScript();
        foreach (var variable in variables) {
            var pair = variable.Split('=', 2);
            // Each entry must contain '='. Only the first '=' splits, so "scenarioFile=" sets an
            // empty value, and a later entry with the same name overwrites an earlier one.
            script.Variables[pair[0]] = pair[1];
        }
        script.Main();
        return script;
    }

    // A valid quest on the shipped scenario, with the case's own variables after it.
    private static RMScript Quest(params string[] variables) {
        // A case's own variables come after the defaults and so replace them;
        // Quest("scenarioFile=" + slots) swaps out the shipped scenario.
        return Run(new[] {"QuestID=1", "scenarioFile=" + QuestScenario}.Concat(variables).ToArray());
    }

    private static string Scenario(string slots) {
        // Each written line is one slot, "team civ human|ai", and line order gives the player
        // number from 0.
        var path = Path.GetTempFileName();
        File.WriteAllText(path, slots);
        return path;
    }

    /// <summary>
    /// Gives null when no trigger has the name, which the tests use to assert a trigger is absent,
    /// and throws if two triggers share it.
    /// </summary>
    private static Trigger Find(RMScript script, string name) => script.Triggers.SingleOrDefault(t => t.Name == name);

    private static List<Trigger> Spawns(RMScript script, int player) {
        // Spawn triggers are found by their spawn record. The surrounding spaces stop " player 3
        // units " from matching player 30.
        return script.Triggers.Where(t => t.Lines.Any(l => l.Contains($" player {player} units "))).ToList();
    }

    private static IEnumerable<string> Calls(RMScript script, string call) {
        // The trailing space makes the call name the whole first word, so a call whose name only
        // begins with it is not counted.
        return script.Lines.Where(l => l.StartsWith(call + " "));
    }

    // One field of each recorded line of the call, such as its player.
    private static IEnumerable<string> Fields(RMScript script, string call, int field) {
        // Field 0 is the call name. A list argument such as "[a, b]" spans several fields, so
        // later indexes hold only when the lists before them have one item; with one unit,
        // UtilsCT_SetDPSPopCheckToggle's humanPlayer is field 4.
        return Calls(script, call).Select(l => l.Split(' ')[field]);
    }

    #region Setup

    /// <summary>
    /// With no variables, QuestID is missing. The script must stop before it reads any scenario or
    /// creates any trigger.
    /// </summary>
    [Theory]
    [InlineData("QuestID is invalid!")]
    [InlineData("QuestID is invalid!", "QuestID=0")]
    [InlineData("Failed to load. Invalid scenarioFile.", "QuestID=1", "scenarioFile=")]
    public void SetupStopsBeforeReadingTheScenario(string status, params string[] variables) {
        var script = Run(variables);

        Assert.Equal(status, script.StatusText);
        Assert.Empty(Calls(script, "InitializeFromScenario"));
        Assert.Empty(script.Triggers);
    }

    [Fact]
    public void AGoodRunRegistersTheReplacementsBeforeTheScenarioAndEndsDone() {
        var script = Quest();

        var scenarioRead = script.Lines.FindIndex(l => l.StartsWith("InitializeFromScenario"));
        // Only replacements before the scenario read count. If InitializeFromScenario were never
        // called, FindIndex gives -1, Take yields nothing and the count of 8 fails.
        Assert.Equal(8, script.Lines.Take(scenarioRead).Count(l => l.StartsWith("AddObjectReplacement")));
        Assert.Contains("Info No MainPlayerID specified, defaulting to 1", script.Lines);
        Assert.Contains(script.Lines, l => l.StartsWith("Info MAP SETTINGS") && l.EndsWith("MainPlayerID:[1]"));
        // A plain quest, with neither IsStarter nor IsJot, creates no respawn or spawn triggers.
        Assert.DoesNotContain(script.Triggers, t => t.Name == "Respawn" || t.Name.StartsWith("Spawn"));
        Assert.Equal("Done.", script.StatusText);
    }

    #endregion

    #region Enemy teams and difficulty

    [Fact]
    public void EveryAiPlayerOfTheEnemyTeamsIsSetUpAndNoHuman() {
        // Teams are 0-based in the scenario and 1-based in EnemyTeamID.
        var slots = Scenario("0 0 ai\n0 1 human\n1 2 ai\n2 3 ai\n2 4 human\n0 5 ai\n");
        // Teams 2 and 3 are scenario teams 1 and 2, which hold players 2, 3 and 4. Player 4 is
        // human and must be skipped, leaving AIs 2 and 3.
        var script = Quest("scenarioFile=" + slots, "EnemyTeamID=2,3");

        Assert.Equal(new[] {"EnableNewShipForAi2", "EnableNewShipForAi3"},
            script.Triggers.Select(t => t.Name).Where(n => n.StartsWith("EnableNewShipForAi")));
        // Distinct because each AI gets more than one DPS call, for melee and ranged units.
        // Without the legendary flag, health is changed once per enemy AI.
        Assert.Equal(new[] {"2", "3"}, Fields(script, "UtilsCT_ModifyUnitDPS", 1).Distinct());
        Assert.Equal(new[] {"2", "3"}, Fields(script, "UtilsCT_ModifyUnitHealth", 1));
    }

    [Fact]
    public void ANonNumericEnemyTeamIdFallsBackToTeamOne() {
        var script = Quest("EnemyTeamID=x");

        Assert.Contains("Info There wasn't a vaild EnemyTeamID", script.Lines);
        // Range(3, 7) is players 3 through 9, the shipped scenario's AIs, in player order.
        Assert.Equal(Enumerable.Range(3, 7).Select(p => "EnableNewShipForAi" + p),
            script.Triggers.Select(t => t.Name).Where(n => n.StartsWith("EnableNewShipForAi")));
    }

    [Theory]
    [InlineData(false, false, false, -0.3)]
    [InlineData(true, false, false, -0.2)]
    [InlineData(true, true, false, -0.5)]
    [InlineData(false, false, true, -0.2)]
    public void TheDifficultySetsTheEnemyStartingDpsBoostsAndWallUnlocks(
        bool repeat, bool elite, bool legendary, double dps) {
        // bool values become "True"/"False", which the host's VariableGet converts back.
        var script = Quest($"IsREPEAT={repeat}", $"bIsELITE={elite}", $"IsLEGENDARY={legendary}");

        // Invariant culture matches how the host records floats, so -0.3 stays "-0.3" in any
        // locale.
        var d = dps.ToString(CultureInfo.InvariantCulture);
        // The rows give -0.3 for normal, -0.2 for repeat, -0.5 for repeat with elite, and -0.2 for
        // legendary.
        Assert.Contains($"UtilsCT_ModifyUnitDPS 3 [Civ3_Melee] {d} {d} {d} {d} True", script.Lines);
        Assert.Contains($"UtilsCT_ModifyUnitDPS 3 [Civ3_Ranged] {d} {d} {d} {d} False", script.Lines);
        Assert.Equal(legendary, script.Lines.Contains("UtilsCT_ModifyUnitRangedDPS 3 Civ3_Fortress 0 0.5 0.5 0.5"));
        Assert.Equal(legendary, script.Lines.Contains("UtilsCT_ModifyUnitHealth 3 Civ3_Guardtower 5000"));
        Assert.Equal(legendary, script.Lines.Contains("UtilsCT_ModifyUnitRangedDPS 3 Civ3_Guardtower 0 0.5 0.5 0.5"));
        // Age 4 is reached over 900 when legendary and 1800 otherwise.
        Assert.Contains($"UtilsCH_UpgradeTech 3 4 {(legendary ? 900 : 1800)}", script.Lines);

        var walls = Find(script, "p3setWallsAndTowersToAge4");
        if (!elite && !legendary) {
            Assert.Null(walls);
            return;
        }
        // The expected ids come from the host itself. For ages 1 to 4, the wall tech comes before
        // the tower tech, giving eight lines in that order.
        var unlocks = Enumerable.Range(1, 4).SelectMany(age => new[] {MiscTechType.TechWAL, MiscTechType.TechTOW}
            .Select(type => $"TriggerEffect_SetTechStatus 3 {script.UtilsCH_GetMiscTechByTypeAndAge(3, type, age)} CanResearch"));
        Assert.Equal(unlocks, walls.Lines);
    }

    [Fact]
    public void ACoopMapGetsOneSetOfPopStepsPerHumanAndNoSoloFlag() {
        // Players 1 and 2 are the humans.
        var slots = Scenario("0 0 ai\n0 1 human\n0 2 human\n1 3 ai\n");
        var script = Quest("scenarioFile=" + slots, "CoopPlayerID=2");

        Assert.Equal(new[] {"1", "2"}, Fields(script, "UtilsCT_SetDPSPopCheckToggle", 4).Distinct());
        // Sixteen toggles across the two humans, eight each. GameDifficultySEL stays empty because
        // a co-op game sets no solo flag.
        Assert.Equal(16, Calls(script, "UtilsCT_SetDPSPopCheckToggle").Count());
        Assert.Contains(script.Lines, l => l.StartsWith("Info MAP SETTINGS") && l.EndsWith("CoopPlayerID:[2]"));
        Assert.Empty(Find(script, "GameDifficultySEL").Lines);
    }

    [Fact]
    public void WallsAndTowersToAgeSReplacesTheAge4UnlockAndGivesCiv5ItsOwnTechs() {
        var script = Quest("bIsELITE=true", "SetWallsAndTowersToAgeS=true");

        Assert.DoesNotContain(script.Triggers, t => t.Name.EndsWith("setWallsAndTowersToAge4"));
        // Player 5 is civ 5 in the shipped scenario and gets 1502 to 1504 where player 3 gets 57
        // to 59. The other four ids are the same for both.
        Assert.Equal(new[] {53, 54, 268, 1502, 1503, 1504, 302}.Select(tech => $"TriggerEffect_SetTechStatus 5 {tech} CanResearch"),
            Find(script, "p5setWallsAndTowersToAgeS").Lines);
        Assert.Equal(new[] {53, 54, 268, 57, 58, 59, 302}.Select(tech => $"TriggerEffect_SetTechStatus 3 {tech} CanResearch"),
            Find(script, "p3setWallsAndTowersToAgeS").Lines);
    }

    /// <summary>
    /// In the shipped scenario, player 3 is an AI, and this CoopPlayerID still yields only the solo
    /// flag. Flags come in the order solo, repeat, elite, legendary.
    /// </summary>
    [Theory]
    [InlineData(new[] {"CoopPlayerID=3"}, new[] {"solo"})]
    [InlineData(new[] {"bIsELITE=true"}, new[] {"solo", "elite"})]
    [InlineData(new[] {"IsREPEAT=true", "bIsELITE=true", "IsLEGENDARY=true"}, new[] {"solo", "repeat", "elite", "legendary"})]
    public void GameDifficultySelSetsTheQuestFlags(string[] variables, string[] flags) {
        var script = Quest(variables);

        Assert.Equal(flags.Select(flag => "TriggerEffect_QuestVarSet " + flag), Find(script, "GameDifficultySEL").Lines);
    }

    [Theory]
    [InlineData("true", "SetDayNigthCycle True")]
    [InlineData("false", "SetMapLighting True")]
    public void TheLightingFollowsUseDayNigthCycleAndGetsTheRepeatFlag(string dayNight, string lighting) {
        var script = Quest("UseDayNigthCycle=" + dayNight, "IsREPEAT=true");

        // Exactly one lighting call is made, and it carries IsREPEAT's value.
        Assert.Equal(new[] {lighting}, script.Lines.Where(l => l.StartsWith("SetDayNigthCycle") || l.StartsWith("SetMapLighting")));
    }

    #endregion

    #region Starter quest and player 9

    [Fact]
    public void TheStarterHeroRespawnsThroughRespawnAndWait() {
        var script = Quest("IsStarter=true");

        // Respawn starts inactive, and the two triggers fire each other. When the hero count is 0,
        // after 15 s army 0 (the first army the host hands out) redeploys at player 1's area and
        // fires Wait; Wait, looping, fires Respawn again after 30 s.
        var respawn = Find(script, "Respawn");
        Assert.False(respawn.Active);
        Assert.Equal(new[] {
            "TriggerCondition_PlayerUnitCount 1 NPC_NorthernHero01 == 0",
            "TriggerCondition_Timer 15",
            "TriggerEffect_ArmyDeploy 1 0 NPC_NorthernHero01 area:Player1",
            "TriggerEffect_FlareMinimap 1 2 area:Player1",
            "TriggerEffect_FireEvent Wait"
        }, respawn.Lines);
        var wait = Find(script, "Wait");
        Assert.True(wait.Active && wait.Loop);
        Assert.Equal(new[] {"TriggerCondition_Timer 30", "TriggerEffect_FireEvent Respawn"}, wait.Lines);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void TheStarterArmiesFollowRepeatAndElite(bool repeat, bool elite) {
        var script = Quest("IsStarter=true", $"IsREPEAT={repeat}", $"bIsELITE={elite}");

        var boat = repeat ? "CustomShip" : "No_Civ_UtilityBoat";
        // Lines[1] is the spawn record, since Spawn adds the timer first. IsREPEAT picks which
        // boat both of player 3's transports use.
        Assert.Equal(2, Spawns(script, 3).Count(t => t.Lines[1].Contains($" boat {boat} ")));
        Assert.Equal(!elite, Find(script, "HelpMid") != null);
        foreach (var player in new[] {4, 5}) {
            // Each spawn trigger's first line is its delay timer. Without elite, players 4 and 5
            // get one spawn at 90 s and one at 600 s; with elite, both spawns come at 600 s.
            var timers = Spawns(script, player).Select(t => t.Lines[0]).ToList();
            Assert.Equal(elite ? 0 : 1, timers.Count(l => l == "TriggerCondition_Timer 90"));
            Assert.Equal(elite ? 2 : 1, timers.Count(l => l == "TriggerCondition_Timer 600"));
        }
    }

    [Fact]
    public void JotAddsFourPlayer9SpawnLoopsThatStopOnTheQuestVariables() {
        var script = Quest("IsJot=true");

        var spawns = Spawns(script, 9);
        Assert.Equal(4, spawns.Count);
        // Skip(2) passes the timer and the spawn record. What is left is the conditions the script
        // added through the callback with the trigger's id.
        Assert.All(spawns, t => Assert.Equal(new[] {
            "TriggerCondition_QuestVarCheck ENEMIES_DEFEATED == 0",
            "TriggerCondition_QuestVarCheck StopSpawn == 0"
        }, t.Lines.Skip(2)));
    }

    #endregion
}
