/*
 * Sets up a quest map from scenario variables. Main checks the quest ID and scenario file, loads
 * the scenario, reads the main and coop player IDs, then hands off to PostInitSetup. PostInitSetup
 * picks the lighting and resolves the enemy teams. For every AI player on those teams it applies
 * DPS penalties, fortress and tower boosts, wall and tower tech unlocks and timed age upgrades.
 * The repeat, elite and legendary flags are read once into fields and drive every difficulty
 * branch, and optional starter mode builds a two-trigger loop that redeploys player 1's hero.
 */
using System;
using System.Collections.Generic;
// ReSharper disable InconsistentNaming

public partial class RMScript : RandomMap {
    /// <summary>
    /// Difficulty flags read once in Main; in AddDPSHandlers legendary is checked before repeat, so
    /// it overrides both repeat and elite there.
    /// </summary>
    private bool _bIsRepeat;
    private bool _bIsElite;
    private bool _bIsLegendary;
    /// <summary>
    /// True only when a CoopPlayerID was supplied and that player is human; it selects the settings
    /// log line and whether the solo quest variable is set.
    /// </summary>
    private bool _isMapCoop;
    /// <summary>
    /// Both read in PostInitSetup after enemy setup; _isJot triggers the player 9 spawns and
    /// _isStarter the hero respawn loop.
    /// </summary>
    private bool _isJot;
    private bool _isStarter;
    /// <summary>
    /// Must be at least 1 or Main stops before loading the scenario.
    /// </summary>
    private int _questId;
    private int _mainPlayerId;
    private int _coopPlayerId;
    /// <summary>
    /// Patrol origin and destination for the player 9 spawn helpers, each passed as a
    /// single-element list.
    /// </summary>
    private string _locQuestAreaC;
    private string _allyLocation;
    private string _unloadLocation;

    #region DPS & Special enemy settings

    /// <summary>
    /// Runs both enemy adjustments for one team through the shorter AddSpecialEnemyBoosts overload,
    /// so timed age upgrades are always scheduled on this path.
    /// </summary>
    private void SetupAiEnemy(bool bIsRepeat, bool bIsElite, bool bIsLegendary, int nTeam) {
        AddDPSHandlers(bIsRepeat, bIsElite, bIsLegendary, nTeam);
        AddSpecialEnemyBoosts(bIsElite, bIsLegendary, nTeam);
    }

    /// <summary>
    /// Lowers melee and ranged DPS for each AI player on nTeam, then registers pop-check toggles.
    /// Player 0 is never treated as an AI here because i starts at 1. Elite only matters inside the
    /// repeat branch, so an elite run that is neither repeat nor legendary falls into the default
    /// -0.3 branch.
    /// </summary>
    private void AddDPSHandlers(bool bIsRepeat, bool bIsElite, bool bIsLegendary, int nTeam) {
        for (var i = 1; i < cNumberPlayers; i++)
            if (GetPlayerTeam(i) == nTeam && !IsPlayerHuman(i)) {
                Info($"SetEnemyDPSHandlers: player:[{i}] team: [{nTeam}]");

                // Unit lists are built once per AI player and reused for every human opponent.
                var meleeUnits = UtilsCH_GetMilitaryByAttackType(i, UnitAttackInfo.Melee);
                var rangedUnits = UtilsCH_GetMilitaryByAttackType(i, UnitAttackInfo.Ranged);
                // The whole block runs once per human player j, so with two humans each AI
                // player's DPS is modified twice and it receives two sets of toggles, one keyed to
                // each j.
                for (var j = 0; j < cNumberPlayers; j++)
                    if (IsPlayerHuman(j))
                        if (bIsLegendary) {
                            // Legendary starts from -0.2; its toggle amounts add up to 1.1 over
                            // thresholds 30 to 180 (three of 0.1, four of 0.2). The trailing false
                            // selects the ranged form of the same helpers.
                            UtilsCT_ModifyUnitDPS(i, meleeUnits, -0.2f, -0.2f, -0.2f, -0.2f);
                            UtilsCT_ModifyUnitDPS(i, rangedUnits, -0.2f, -0.2f, -0.2f, -0.2f, false);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 30);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 40);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 50);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, meleeUnits, i, j, 80);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, meleeUnits, i, j, 120);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, meleeUnits, i, j, 160);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, meleeUnits, i, j, 180);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 30, false);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 40, false);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 50, false);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, rangedUnits, i, j, 80, false);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, rangedUnits, i, j, 120, false);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, rangedUnits, i, j, 160, false);
                            UtilsCT_SetDPSPopCheckToggle(0.2f, rangedUnits, i, j, 180, false);
                        } else if (bIsRepeat) {
                            // Repeat uses -0.2, or -0.5 when also elite; its six toggles add up to
                            // 0.5 over thresholds 30 to 160.
                            var dps = -0.2f;
                            if (bIsElite) dps = -0.5f;
                            UtilsCT_ModifyUnitDPS(i, meleeUnits, dps, dps, dps, dps);
                            UtilsCT_ModifyUnitDPS(i, rangedUnits, dps, dps, dps, dps, false);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 30);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, meleeUnits, i, j, 40);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, meleeUnits, i, j, 50);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 30, false);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, rangedUnits, i, j, 40, false);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, rangedUnits, i, j, 50, false);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 80);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 120);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 160);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 80, false);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 120, false);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 160, false);
                        }
                        else {
                            // Default branch: -0.3 with four toggles adding up to 0.3 between
                            // thresholds 40 and 70.
                            UtilsCT_ModifyUnitDPS(i, meleeUnits, -0.3f, -0.3f, -0.3f, -0.3f);
                            UtilsCT_ModifyUnitDPS(i, rangedUnits, -0.3f, -0.3f, -0.3f, -0.3f, false);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 40);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, meleeUnits, i, j, 50);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, meleeUnits, i, j, 60);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, meleeUnits, i, j, 70);

                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 40, false);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, rangedUnits, i, j, 50, false);
                            UtilsCT_SetDPSPopCheckToggle(0.05f, rangedUnits, i, j, 60, false);
                            UtilsCT_SetDPSPopCheckToggle(0.1f, rangedUnits, i, j, 70, false);
                        }
            }
    }

    private void AddSpecialEnemyBoosts(bool bIsElite, bool bIsLegendary, int nTeam) {
        AddSpecialEnemyBoosts(bIsElite, bIsLegendary, nTeam, true);
    }

    /// <summary>
    /// Boosts structures of each AI player on nTeam: every fortress gets +15000 health, and
    /// legendary adds fortress ranged DPS plus guard tower health and ranged DPS, with the first
    /// ranged argument 0 and the other three 0.5.
    /// </summary>
    private void AddSpecialEnemyBoosts(
        bool bIsElite,
        bool bIsLegendary,
        int nTeam,
        bool upgradeTech) {
        for (var i = 1; i < cNumberPlayers; i++)
            if (GetPlayerTeam(i) == nTeam && !IsPlayerHuman(i)) {
                UtilsCT_ModifyUnitHealth(i, UtilsCH_GetFortress(i), 15000f);

                if (bIsLegendary) UtilsCT_ModifyUnitRangedDPS(i, UtilsCH_GetFortress(i), 0f, 0.5f, 0.5f, 0.5f);

                if (bIsLegendary) {
                    UtilsCT_ModifyUnitHealth(i, UtilsCH_GetGuardtower(i), 5000f);
                    UtilsCT_ModifyUnitRangedDPS(i, UtilsCH_GetGuardtower(i), 0f, 0.5f, 0.5f, 0.5f);
                }

                // The SetWallsAndTowersToAgeS map variable takes precedence over difficulty: when
                // set, the fixed tech list is enabled at any difficulty and the elite/legendary
                // per-age unlock is skipped.
                if (VariableGet("SetWallsAndTowersToAgeS", false))
                    SetWallsAndTowersToAgeS(i);
                else if (bIsElite || bIsLegendary) {
                    // The trigger name includes the player ID so each AI player gets its own; the
                    // tech status effects below are added to it.
                    CreateTrigger($"p{i}setWallsAndTowersToAge4", true, true);

                    // Ages 1 to 4 inclusive, enabling both the wall and the tower tech of each
                    // age.
                    for (var j = 1; j <= 4; j++) {
                        TriggerEffect_SetTechStatus(i,
                            UtilsCH_GetMiscTechByTypeAndAge(i, MiscTechType.TechWAL, j), (int) TechStatus.CanResearch);

                        TriggerEffect_SetTechStatus(i,
                            UtilsCH_GetMiscTechByTypeAndAge(i, MiscTechType.TechTOW, j), (int) TechStatus.CanResearch);
                    }
                }

                // Schedules age upgrades 1 through 4 at the given times; legendary halves each
                // one, e.g. 480 becomes 240 and 1800 becomes 900.
                if (upgradeTech) {
                    var time1 = 480.0f;
                    var time2 = 900.0f;
                    var time3 = 1200.0f;
                    var time4 = 1800.0f;
                    if (bIsLegendary) {
                        time1 = 240.0f;
                        time2 = 450.0f;
                        time3 = 600.0f;
                        time4 = 900.0f;
                    }

                    UtilsCH_UpgradeTech(i, new TechLevelSet(1), time1);
                    UtilsCH_UpgradeTech(i, new TechLevelSet(2), time2);
                    UtilsCH_UpgradeTech(i, new TechLevelSet(3), time3);
                    UtilsCH_UpgradeTech(i, new TechLevelSet(4), time4);
                }
            }
    }

    /// <summary>
    /// Enables a fixed set of tech IDs on a per-player trigger. Players matching civ 5 get their
    /// own list and return early, while all others get the common list; 53, 54, 268 and 302 are
    /// enabled on both paths.
    /// </summary>
    private void SetWallsAndTowersToAgeS(int playerId) {
        CreateTrigger($"p{playerId}setWallsAndTowersToAgeS", true, true);

        TriggerEffect_SetTechStatus(playerId, 53, (int) TechStatus.CanResearch);
        TriggerEffect_SetTechStatus(playerId, 54, (int) TechStatus.CanResearch);
        TriggerEffect_SetTechStatus(playerId, 268, (int) TechStatus.CanResearch);

        if (UtilsCH_IsCivMatching(playerId, 5)) {
            TriggerEffect_SetTechStatus(playerId, 1502, (int) TechStatus.CanResearch);
            TriggerEffect_SetTechStatus(playerId, 1503, (int) TechStatus.CanResearch);
            TriggerEffect_SetTechStatus(playerId, 1504, (int) TechStatus.CanResearch);
            TriggerEffect_SetTechStatus(playerId, 302, (int) TechStatus.CanResearch);
            return;
        }

        TriggerEffect_SetTechStatus(playerId, 57, (int) TechStatus.CanResearch);
        TriggerEffect_SetTechStatus(playerId, 58, (int) TechStatus.CanResearch);
        TriggerEffect_SetTechStatus(playerId, 59, (int) TechStatus.CanResearch);

        TriggerEffect_SetTechStatus(playerId, 302, (int) TechStatus.CanResearch);
    }

    /// <summary>
    /// Optionally applies the age's tech level set with zero delay, then creates a trigger enabling
    /// the age techs for ages 2 up to age. An age below 1 returns after the upgrade with no
    /// trigger; age 1 creates the trigger with no effects.
    /// </summary>
    private void ForcePlayerAgeUp(int playerId, int age, bool upgradeTech) {
        if (upgradeTech) {
            var techLevel = new TechLevelSet(age);
            UtilsCH_UpgradeTech(playerId, techLevel, 0.0f);
        }
        if (age < 1)
            return;

        CreateTrigger($"UtilsSelmevo_Force_Age_{age}_P{playerId}");
        for (var a = 2; a <= age; ++a) {
            // Civ 2 breaks on the first pass, so no age tech is enabled; civ 5 breaks only when
            // the target age is exactly 2, which also leaves the trigger empty.
            if (UtilsCH_IsCivMatching(playerId, 2) || (age == 2 && UtilsCH_IsCivMatching(playerId, 5)))
                break;
            TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, a),
                (int) TechStatus.CanResearch);
        }
    }

    #endregion

    #region Main

    public override void Main() {
        #region Pre

        UtilsGT_PreInit();
        // Status text is cleared before any validation, so a failure below shows only its own
        // message.
        SetStatusText("", 0.01f);

        _bIsRepeat = VariableGet("IsREPEAT", false);
        _bIsElite = VariableGet("bIsELITE", false);
        _bIsLegendary = VariableGet("IsLEGENDARY", false);
        // A missing QuestID defaults to -1, which fails the check below and returns before any map
        // setup.
        _questId = VariableGet("QuestID", -1);
        if (_questId < 1) {
            Error("QuestID is invalid!");
            SetStatusText("QuestID is invalid!");
            return;
        }

        // An empty or missing scenarioFile stops the map with only a status message, no logged
        // error.
        var scenarioFile = VariableGet("scenarioFile", "");
        if (string.IsNullOrEmpty(scenarioFile)) {
            SetStatusText("Failed to load. Invalid scenarioFile.");
            return;
        }

        #endregion

        #region Init & Setup

        // Object replacements are registered and terrain is chosen before InitializeFromScenario
        // runs.
        PreInitSetup();
        GetTerrain("Greek Inland");
        InitializeFromScenario(scenarioFile);
        SetSkipBeautify(true);

        // External objects are placed under the questTargets class; the constraints use distance
        // 30 from quest targets and 5 from nuggets.
        var questTargets = new Class("questTargets");
        var nuggets = new Class("nuggets");
        new ClassDistanceConstraint("quest target constraint", questTargets, 30);
        new ClassDistanceConstraint("avoidNuggets", nuggets, 5f);

        PlaceExternalObjects(questTargets);

        UtilsGT_Init();
        // PostInitSetup relies on _mainPlayerId, _coopPlayerId and _isMapCoop being set before it
        // is called.
        _mainPlayerId = VariableGet("MainPlayerID", -1);
        if (_mainPlayerId == -1) {
            Info("No MainPlayerID specified, defaulting to 1");
            _mainPlayerId = 1;
        }
        _coopPlayerId = VariableGet("CoopPlayerID", -1);
        // A coop ID that points at a non-human slot leaves the map in solo mode.
        _isMapCoop = _coopPlayerId != -1 && IsPlayerHuman(_coopPlayerId);

        PostInitSetup();

        SetStatusText("Done.");

        #endregion
    }

    private void PreInitSetup() {
        // Each pair maps an object name to its replacement; the two ship pairs are mirrored by
        // EnableNewShipForAiByTeam for AI players.
        AddObjectReplacement("No_Cav_WarDog", "VanheimDog");
        AddObjectReplacement("NPC_WU_Unit_WoadRaiderGeneral", "RealmsGeneral01");
        AddObjectReplacement("NPC_WU_Unit_PriestLoderGeneral", "High_Priest_of_loder");
        AddObjectReplacement("NPC_WU_Unit_ChiefGeneral", "RealmsGeneral02");
        AddObjectReplacement("NPC_WU_Unit_LongbowmanGeneral", "archerGeneral");

        AddObjectReplacement("No_Shp_FireShip", "NorseFire");
        AddObjectReplacement("No_Shp_Longship", "NorseTireme");
        AddObjectReplacement("Ba_WallGate", "CWallTroyGate");
    }

    private void PostInitSetup() {
        if (_isMapCoop)
            Info(
                $"MAP SETTINGS: bIsREPEAT:[{_bIsRepeat}], bIsELITE:[{_bIsElite}], bIsLEGENDARY:[{_bIsLegendary}], region:[{region}], MainPlayerID:[{_mainPlayerId}], CoopPlayerID:[{_coopPlayerId}]");
        else
            Info(
                $"MAP SETTINGS: bIsREPEAT:[{_bIsRepeat}], bIsELITE:[{_bIsElite}], bIsLEGENDARY:[{_bIsLegendary}], region:[{region}], MainPlayerID:[{_mainPlayerId}]");

        // Either lighting method receives the repeat flag.
        if (VariableGet("UseDayNigthCycle", false))
            SetDayNigthCycle(_bIsRepeat);
        else
            SetMapLighting(_bIsRepeat);
        // EnemyTeamID is a comma-separated list of 1-based team numbers converted to 0-based, e.g.
        // "2,3" sets up teams 1 and 2. An empty value or a parse error lands in the catch, which
        // sets up team 1; a bad entry after a good one leaves the earlier teams already set up and
        // adds team 1 as well.
        var enemyTeams = VariableGet("EnemyTeamID", string.Empty);
        try {
            if (!string.IsNullOrEmpty(enemyTeams)) {
                var enemies = enemyTeams.Split(',');
                if (enemies.Length != 0) {
                    foreach (var enemy in enemies) {
                        var team = Convert.ToInt32(enemy) - 1;
                        SetupAiEnemy(
                            _bIsRepeat,
                            _bIsElite,
                            _bIsLegendary,
                            team);
                        EnableNewShipForAiByTeam(team);
                    }
                } else {
                    throw new Exception("Invalid EnemyTeamID");
                }
            } else {
                throw new Exception("Invalid EnemyTeamID");
            }
        } catch (Exception) {
            Info("There wasn't a vaild EnemyTeamID");
            SetupAiEnemy(
                _bIsRepeat,
                _bIsElite,
                _bIsLegendary,
                1);
            EnableNewShipForAiByTeam(1);
        }

        // Guardian changes depend only on the legendary flag.
        ModifyGuardians(_bIsLegendary);

        // Difficulty quest variables go on one trigger; repeat, elite and legendary are
        // independent so several can be set together, and solo is set only outside coop.
        CreateTrigger("GameDifficultySEL", true, true);
        if (!_isMapCoop)
            TriggerEffect_QuestVarSet("solo");
        if (_bIsRepeat)
            TriggerEffect_QuestVarSet("repeat");
        if (_bIsElite)
            TriggerEffect_QuestVarSet("elite");
        if (_bIsLegendary)
            TriggerEffect_QuestVarSet("legendary");

        _isJot = VariableGet("IsJot", false);
        _isStarter = VariableGet("IsStarter", false);

        if (_isJot)
            Player9Spawns();

        // Starter mode loops player 1's hero: Respawn needs zero NPC_NorthernHero01 units plus a
        // 15 second timer, deploys the hero at the Player1 area, flares it and fires Wait; Wait's
        // 30 second timer then fires Respawn again.
        if (_isStarter) {
            var respawnTrigger = CreateTrigger("Respawn", false, false);
            TriggerCondition_PlayerUnitCount(1, "NPC_NorthernHero01", nCompare: "==", 0);

            var waitTrigger = CreateTrigger("Wait", true, true);

            // This timer goes to Wait because it is the current trigger; Respawn only gets its
            // timer after SwitchToTrigger.
            TriggerCondition_Timer(30);

            var heroArmy = CreateArmy(1, "HeroArmy");
            var locationHero =
                UtilsAH_ConvertAreaToTriggerString("Player1");
            SwitchToTrigger(respawnTrigger);
            TriggerCondition_Timer(15);
            TriggerEffect_ArmyDeploy(1, heroArmy, "NPC_NorthernHero01", locationHero);
            TriggerEffect_FlareMinimap(1, 2.0F, locationHero);
            TriggerEffect_FireEvent(waitTrigger);

            SwitchToTrigger(waitTrigger);
            TriggerEffect_FireEvent(respawnTrigger);

            StartQuestArmies();
        }
    }

    #endregion

    #region Triggers & Unit Spawning

    /// <summary>
    /// For each AI player on nTeam, forbids the two original ship types, unforbids the replacements
    /// registered in PreInitSetup, and enables one tech looked up by name in TechTreeId.
    /// </summary>
    private void EnableNewShipForAiByTeam(int nTeam) {
        for (var i = 1; i < cNumberPlayers; i++)
            if (GetPlayerTeam(i) == nTeam && !IsPlayerHuman(i)) {
                CreateTrigger($"EnableNewShipForAi{i}", true, true);
                TriggerEffect_ForbidAndDisableUnit(i, "No_Shp_FireShip");
                TriggerEffect_UnforbidAndEnableUnit(i, "NorseFire");
                TriggerEffect_ForbidAndDisableUnit(i, "No_Shp_Longship");
                TriggerEffect_UnforbidAndEnableUnit(i, "NorseTireme");
                TriggerEffect_SetTechStatus(
                    i,
                    TechTreeId["B05_LongshipGeneral_FirepotAttack"],
                    (int) TechStatus.CanResearch);
            }
    }

    /// <summary>
    /// Spawns looping patrols for player 9 from _locQuestAreaC toward _allyLocation; the callback
    /// adds two conditions to the spawn trigger, so spawning proceeds only while ENEMIES_DEFEATED
    /// and StopSpawn are both 0.
    /// </summary>
    private void Player9SpawnPatrolLoopArmy(
        float nDelay,
        List<UnitDataSet> unitData,
        float loopInterval,
        int upTo,
        float upToDelay) {
        UtilsWA_ConditionalSpawnPatrolLoop(nDelay, 9, unitData, upTo, upToDelay,
            triggerId => {
                SwitchToTrigger(triggerId);
                TriggerCondition_QuestVarCheck("ENEMIES_DEFEATED", "==", 0);
                TriggerCondition_QuestVarCheck("StopSpawn", "==", 0);
            }, new List<string> {_locQuestAreaC}, new List<string> {_allyLocation}, loopInterval);
    }

    /// <summary>
    /// Same conditions and locations, but hands numOfLoop and loopInterval to the limited spawn
    /// helper.
    /// </summary>
    private void Player9SpawnPatrolLimitedLoopArmy(
        float nDelay,
        List<UnitDataSet> unitData,
        float loopInterval,
        int numOfLoop) {
        UtilsWA_ConditionalSpawnPatrol(nDelay, 9, unitData, numOfLoop, loopInterval,
            triggerId => {
                SwitchToTrigger(triggerId);
                TriggerCondition_QuestVarCheck("ENEMIES_DEFEATED", "==", 0);
                TriggerCondition_QuestVarCheck("StopSpawn", "==", 0);
            }, new List<string> {_locQuestAreaC}, new List<string> {_allyLocation});
    }

    /// <summary>
    /// howMany goes to UnitCount and maxCount to MaintainCount; the type is a random unit for the
    /// given stage, Early by default.
    /// </summary>
    private UnitDataSet GetRandomArmy(int player, int howMany, int maxCount, EnumGameOfUnit stage = EnumGameOfUnit.Early) {
        return new UnitDataSet {
            MaintainCount = maxCount,
            UnitCount = howMany,
            UnitType = GetRandomUnit(player, stage)
        };
    }

    /// <summary>
    /// Same shape as GetRandomArmy with a fixed ram unit type.
    /// </summary>
    private static UnitDataSet GetRandomSiegeArmy(int player, int howMany, int maxCount) {
        return new UnitDataSet {
            MaintainCount = maxCount,
            UnitCount = howMany,
            UnitType = "No_Sie_Ram"
        };
    }

    #endregion
}
