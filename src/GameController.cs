/*
 * Runs one play session of a stage. Start loads the selected area, stage, character, items,
 * booster, armor and arena missions from Database, spawns the player and applies weapon and armor
 * upgrades. Update then drives a chain of TimeWatch timers: location switch, arrival delay with
 * fade, intro cutscene, and an end-of-level countdown, with each step starting the next.
 * Spawner_AllDead restarts the chain after a cleared wave, or ends the level on the last one.
 * Score, kills and XP build up through AddDeadBudy and AddScore and are committed by
 * SaveScoreToDatabas, while ChangeCharacter swaps the player object mid-fight, keeping
 * per-character health snapshots that GetHealth reads.
 */
using Skill.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : DynamicBehaviour {
    /// <summary>
    /// Set in Awake, so it refers to the last GameController awakened; other code reaches the
    /// session through it.
    /// </summary>
    public static GameController Instance { get; private set; }

    public IsometricCamera PlayerCamera;

    public GameObject MortarItemPrefab;
    public GameObject GrenadeItemPrefab;
    public GameObject ArmorItemPrefab;
    public GameObject ChangeCharacterItemPrefab;

    /// <summary>
    /// Item instances are created from the prefabs in Start and are null before it runs.
    /// </summary>
    public Item GrenadeItem { get; private set; }
    public Item MortarItem { get; private set; }
    /// <summary>
    /// Stays null when no booster was selected by the player or granted as the stage reward.
    /// </summary>
    public BoosterItem BoosterItem { get; private set; }
    public Item ChangeCharacterItem { get; private set; }

    public ArmorItem ArmorItem { get; private set; }

    public bool TestMode;

    /// <summary>
    /// Replaced each time the character changes; the previous player object is destroyed at that
    /// point.
    /// </summary>
    private PlayerController _Player;

    private Fading _Fading;

    private SafeInt _DeadCount;
    public int DeadCount {
        get { return (int)_DeadCount; }
    }

    /// <summary>
    /// Score and XP gained in this session; they reach the database only through
    /// SaveScoreToDatabas.
    /// </summary>
    private SafeInt _Score;
    private SafeLong _Xp;

    public int Score {
        get { return (int)_Score; }
    }

    public long Xp {
        get { return (long)_Xp; }
    }

    private StageData _Stage;
    private AreaData _Area;

    private Mission[] _Missions;

    /// <summary>
    /// Timers polled in Update: SwitchLocation runs SwitchLocation, SwitchDelay places the player
    /// and starts the intro, Cutscene ends the intro, Fade triggers _Fading.Fade, and EndLevel
    /// shows the scoreboard.
    /// </summary>
    private TimeWatch _SwitchLocationTW;
    private TimeWatch _SwitchDelayTW;
    private TimeWatch _CutsceneTW;
    private TimeWatch _FadeTW;
    private TimeWatch _EndLevelTW;

    /// <summary>
    /// Seconds between clearing a non-final wave and moving to the next location.
    /// </summary>
    public float LocationInterval = 5f;
    /// <summary>
    /// Multiplier taken from the armor's score level and applied in AddScore; stays 1 when there is
    /// no ArmorItem.
    /// </summary>
    private float _ScoreFactor = 1;


    /// <summary>
    /// Set once the last wave is cleared or the game is won; SaveScoreToDatabas grants the stage
    /// bonus only when it is true.
    /// </summary>
    private bool _EndOfLevel;
    /// <summary>
    /// Fifty enemy scores drawn in advance and replayed as kills by Kill5WavesCoroutine.
    /// </summary>
    private int[] _Kill5WavesScores;

    /// <summary>
    /// Set by WinGameCoroutine so the stage counts as completed even when the spawner feed is not
    /// on its last wave.
    /// </summary>
    private bool _WinStage;

    /// <summary>
    /// Score goes through AddScore and so gets the armor multiplier, but XP is added unscaled and
    /// only when positive; every call counts one kill.
    /// </summary>
    public void AddDeadBudy(int score, int xp) {
        AddScore(score);

        if(xp > 0) {
            _Xp += xp;
        }

        _DeadCount++;
    }

    /// <summary>
    /// Resets the session counters and makes the fade overlay fully transparent.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        Instance = this;

        _ScoreFactor = 1;

        _Score = 0;
        _Xp = 0;

        _Fading.Alpha = 0;
    }

    protected override void GetReferences() {
        base.GetReferences();

        _Fading = GetComponent<Fading>();
    }

    protected override void Start() {
        base.Start();

        // Cleared here and set only by SaveScoreToDatabas, so a session that never saves counts as
        // not won.
        GlobalSettings.IsWin = false;

        Skill.Ads.PlatformManager.DisableBannerAds();

        _Area = Database.GetSelectedItem(ItemType.Area) as AreaData;
        _Stage = Database.GetSelectedItem(ItemType.Stage) as StageData;

        Statics.ResetLevel();

        GlobalSettings.GunLight = _Area.GunLight;

        // Every location starts hidden; the arrival step in Update shows the current one and hides
        // the previous one.
        foreach(var location in LocationHost.Instance.Locations) {
            if(location != null && location.SceneObjects != null) {
                location.SceneObjects.Activate(false);
            }
        }

        _DeadCount = 0;

        CharacterData character = Database.GetSelectedItem(ItemType.Character) as CharacterData;
        GameObject playerObject = character.GetPlayerCharacter();

        PlayerCamera.Target = playerObject.transform;
        PlayerCamera.FastUpdate();

        _Player = playerObject.GetComponent<PlayerController>();

        _Player.LoadWeapons();

        if(DamageBorder.Instance != null) {
            DamageBorder.Instance.SetActor(_Player);
        }

        //Weapon Upgrade
        SaveGame.Character ch = Database.GetCharacter(character.Id);
        // Upgrade levels come from the saved character record, so the weapon reflects upgrades
        // bought outside the match.
        WeaponUpgrade wpU = _Player.Weapon.GetComponent<WeaponUpgrade>();
        wpU.Upgrade(_Player.Weapon,
            ch.WPPowerLevel, ch.WPRateOfFireLevel, ch.WPClipSizeLevel);

        // FireFactor is the first interval divided by the interval at the upgrade level, clamped
        // to the array. For example, intervals {0.3, 0.2, 0.15} at level 2 give 0.3/0.15 = 2, so
        // the fire animation plays twice as fast.
        if(_Player.AnimatorManager.HasFireSpeed) {
            _Player.AnimatorManager.FireFactor.Value =
                wpU.FireIntervals[0] /
                wpU.FireIntervals[Mathf.Clamp(ch.WPRateOfFireLevel, 0, wpU.FireIntervals.Length - 1)];
        }

        MortarItem = Instantiate(MortarItemPrefab).GetComponent<Item>();
        GrenadeItem = Instantiate(GrenadeItemPrefab).GetComponent<Item>();
        ArmorItem = Instantiate(ArmorItemPrefab).GetComponent<ArmorItem>();
        ChangeCharacterItem = Instantiate(ChangeCharacterItemPrefab).GetComponent<Item>();

        ItemData selectedBooster = Database.GetSelectedItem(ItemType.Booster);

        // A reward is granted at most once per stage, and only the first matching branch runs. The
        // booster branch needs no booster already selected and a stage booster; otherwise a
        // not-yet-unlocked grenade, otherwise a not-yet-unlocked mortar. Each branch that grants
        // something marks the stage as rewarded.
        if(!Database.IsRewardedBefore(_Stage.Id)) {
            //Booster
            if(selectedBooster == null && _Stage.Booster != BoosterType.None) {
                selectedBooster = Database.GetBooster(_Stage.Booster);
                if(selectedBooster != null) {
                    Tutorials.Instance.ShowBoosterReward();

                    Database.SetAsRewardedStage(_Stage.Id);

                    if(BoosterImage.Instance != null) {
                        BoosterImage.Instance.Reload(selectedBooster);
                    }
                }
            } else if(_Stage.GrenadeReward && !Database.IsGrenadeUnlocked()) {
                Tutorials.Instance.ShowGrenadeReward();

                Database.SetAsRewardedStage(_Stage.Id);

                GrenadeItem.ForceReady();

                if(Hud.Instance != null) {
                    Hud.Instance.ActiveGrenade();
                }
            } else if(_Stage.MortarReward && !Database.IsMortarUnlocked()) {
                Tutorials.Instance.ShowMortarReward();

                Database.SetAsRewardedStage(_Stage.Id);

                MortarItem.ForceReady();

                if(Hud.Instance != null) {
                    Hud.Instance.ActiveMortar();
                }
            }
        }

        // The booster is instantiated here whether the player chose it or it was granted above.
        if(selectedBooster != null) {
            GameObject boosterObject = Instantiate(selectedBooster.PrefabData);
            BoosterItem = boosterObject.GetComponent<BoosterItem>();
        }

        // Armor levels index three tables, each clamped to its bounds, so a saved level past the
        // end of a table uses its last entry.
        if(ArmorItem != null) {
            PlayerHealth playerHealth = _Player.GetComponent<PlayerHealth>();

            SaveGame.ArmorUpgrade armor = Database.GetArmorState();

            playerHealth.DamageFactor =
                ArmorItem.DamageFactors[Mathf.Clamp(armor.PowerLevel, 0, ArmorItem.DamageFactors.Length - 1)];

            float reloadSpeed =
                ArmorItem.ReloadSpeedFactor[Mathf.Clamp(armor.ReloadTimeLevel, 0, ArmorItem.ReloadSpeedFactor.Length - 1)];

            // Dividing by the speed factor shortens the reload: a factor of 1.25 turns a 2 s
            // reload into 1.6 s, and the animator plays 1.25 times faster to match.
            _Player.ReloadTime /= reloadSpeed;
            _Player.AnimatorManager.ReloadFactor.Value = reloadSpeed;

            _ScoreFactor = ArmorItem.ScoreFactors[Mathf.Clamp(armor.ScoreFactorLevel, 0, ArmorItem.ScoreFactors.Length - 1)];
        }

        // Arena stages load a single mission slot. GetMissionsId fills the array, and -1 marks an
        // empty slot that gets no mission object.
        if(_Stage != null) {
            if(_Stage.CombatType == CombatType.Arena) {
                int[] missionIds = new int[1];

                _Missions = new Mission[1];

                Database.GetMissionsId(ref missionIds);

                for(int i=0; i < missionIds.Length; i++) {
                    if(missionIds[i] != -1) {
                        MissionData m = Database.GetItem(missionIds[i], ItemType.Mission) as MissionData;
                        GameObject missionObject = Instantiate(m.PrefabData);
                        _Missions[i] = missionObject.GetComponent<Mission>();
                        if(_Missions[i] != null) {
                            _Missions[i].Data = m;
                        }
                    }
                }
            }
        }

        // A zero-length timer, so the first Update moves to the first location; input and the
        // enemy picker stay off until that location's intro ends.
        _SwitchLocationTW.Begin(0);

        GameInput.InputEnable = false;

        EnemyPicker.Instance.enabled = false;
    }

    /// <summary>
    /// EnemyKilled is a static event, so the handler has to be removed in UnhookEvents or the event
    /// keeps a reference to this object.
    /// </summary>
    protected override void HookEvents() {
        base.HookEvents();

        GameEvents.EnemyKilled += GameEvents_EnemyKilled;
    }

    protected override void UnhookEvents() {
        base.UnhookEvents();

        GameEvents.EnemyKilled -= GameEvents_EnemyKilled;
    }

    /// <summary>
    /// Health snapshots of characters swapped out during this session. FindPlayedInfo finds one by
    /// Id with a linear scan and returns null for a character not yet played.
    /// </summary>
    List<PlayedCharacterInfo> _PlayedCharacters = new List<PlayedCharacterInfo>();
    class PlayedCharacterInfo {
        public int Id;
        public float Health;
        public float MaxHealth;
    }
    PlayedCharacterInfo FindPlayedInfo(int id) {
        foreach(PlayedCharacterInfo info in _PlayedCharacters) {
            if(info.Id == id) {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Does nothing for the character that is already selected; otherwise it executes the
    /// change-character item and starts the swap coroutine.
    /// </summary>
    internal void ChangeCharacter(CharacterData data) {
        CharacterData selectedCharacter = Database.GetSelectedItem(ItemType.Character) as CharacterData;
        if(data.Id == selectedCharacter.Id) {
            return;
        }

        if(ChangeCharacterItem != null) {
            ChangeCharacterItem.Execute();
        }

        StartCoroutine(ChangeCharacterCoroutine(data));
    }

    /// <summary>
    /// Swaps the player object in stages. The old player is made invincible and stood up, and the
    /// swap waits until no reload, cover switch or grenade throw is in progress. Its health is
    /// saved, it is sent to the location's start point, and the swap waits until it is off screen.
    /// The new character is then spawned in its place, upgraded, restored and sent to the old
    /// cover.
    /// </summary>
    private IEnumerator ChangeCharacterCoroutine(CharacterData data) {
        _Player.Health.Invincible = true;

        if(_Player.Lean) {
            _Player.LeanDown(true);

            // Gives the lean-down a second before input and UI are hidden.
            yield return new WaitForSeconds(1f);
        }

        GameInput.InputEnable = false;
        PauseMenu.Instance.gameObject.SetActive(false);
        Hud.Instance.gameObject.SetActive(false);

        while(_Player.IsReloading || _Player.IsSwitchingCover
              || _Player.IsThrowingGrenade)
            yield return null;

        PlayerController prePlayer = _Player;
        Cover preCover = _Player.CurrentCover;

        PlayerCamera.enabled = false;

        //Snapshot
        CharacterData preCharacter = Database.GetSelectedItem(ItemType.Character) as CharacterData;
        PlayedCharacterInfo info = FindPlayedInfo(preCharacter.Id);
        if(info == null) {
            info = new PlayedCharacterInfo() { Id = preCharacter.Id };
            _PlayedCharacters.Add(info);
        }
        info.Health = _Player.Health.CurrentHealth;
        info.MaxHealth = _Player.Health.MaxHealth;

        // A Cover is added to the start point when it has none, so SwitchTo has a destination;
        // Slip is cleared on it.
        Cover c = LocationHost.CurrentLocation.PlayerStartPoint.transform.GetComponent<Cover>();
        if(c == null) {
            c = LocationHost.CurrentLocation.PlayerStartPoint.transform.gameObject.AddComponent<Cover>();
        }
        c.Slip = false;

        _Player.SwitchTo(c);

        float switchtime = Time.time + 2;

        Renderer r = _Player.GetComponentInChildren<Renderer>();
        // Polls every 0.2 s until at least 2 seconds have passed and the renderer is seen by no
        // camera, so the swap happens out of view.
        while(r.isVisible || Time.time < switchtime) {
            yield return new WaitForSeconds(0.2f);
        }

        Database.SetSelectedItem(data);

        GameObject playerObject = data.GetPlayerCharacter();

        PlayerCamera.Target = playerObject.transform;

        _Player = playerObject.GetComponent<PlayerController>();

        _Player.transform.position = prePlayer.transform.position;
        Vector3 playerangles = prePlayer.transform.rotation.eulerAngles;
        // The new body takes the old one's spot, turned 180 degrees about the vertical axis.
        playerangles.y += 180f;
        _Player.transform.rotation = Quaternion.Euler(playerangles);

        _Player.LoadWeapons();

        if(DamageBorder.Instance != null) {
            DamageBorder.Instance.SetActor(_Player);
        }

        //Weapon Upgrade
        SaveGame.Character ch = Database.GetCharacter(data.Id);
        WeaponUpgrade wpU = _Player.Weapon.GetComponent<WeaponUpgrade>();
        wpU.Upgrade(_Player.Weapon,
            ch.WPPowerLevel, ch.WPRateOfFireLevel, ch.WPClipSizeLevel);

        if(_Player.AnimatorManager.HasFireSpeed) {
            _Player.AnimatorManager.FireFactor.Value =
                wpU.FireIntervals[0] /
                wpU.FireIntervals[Mathf.Clamp(ch.WPRateOfFireLevel, 0, wpU.FireIntervals.Length - 1)];
        }
        
        PlayerHealth ph = _Player.GetComponent<PlayerHealth>();

        //Snapshot
        info = FindPlayedInfo(data.Id);
        if(info != null) {
            ph.CurrentHealth = info.Health;
        }

        // Armor
        if(ArmorItem != null) {

            SaveGame.ArmorUpgrade armor = Database.GetArmorState();

            ph.DamageFactor =
                ArmorItem.DamageFactors[Mathf.Clamp(armor.PowerLevel, 0, ArmorItem.DamageFactors.Length - 1)];

            float reloadSpeed =
                ArmorItem.ReloadSpeedFactor[Mathf.Clamp(armor.ReloadTimeLevel, 0, ArmorItem.ReloadSpeedFactor.Length - 1)];

            _Player.ReloadTime /= reloadSpeed;
            _Player.AnimatorManager.ReloadFactor.Value = reloadSpeed;
        }

        _Player.Covers = LocationHost.CurrentLocation.PlayerCovers;
        _Player.SwitchTo(preCover);

        // The old object is destroyed only after the new player has been sent to the old cover.
        Destroy(prePlayer.gameObject);

        while(_Player.IsSwitchingCover) {
            yield return null;
        }

        PauseMenu.Instance.gameObject.SetActive(true);
        Hud.Instance.gameObject.SetActive(true);

        PlayerCamera.enabled = true;

        GameInput.InputEnable = true;

        // Keeps the player invincible for two more seconds after control returns, then saves
        // progress.
        yield return new WaitForSeconds(2f);

        _Player.Health.Invincible = false;

        Database.SaveGame();
    }

    /// <summary>
    /// Returns live values for the selected character, the saved snapshot for one swapped out
    /// earlier, and 100/100 for any character not yet played.
    /// </summary>
    internal void GetHealth(CharacterData character, out float h, out float maxH) {
        h = 100f;
        maxH = 100f;

        CharacterData selectedCharacter = Database.GetSelectedItem(ItemType.Character) as CharacterData;
        if(character.Id == selectedCharacter.Id) {
            h = _Player.Health.CurrentHealth;
            maxH = _Player.Health.MaxHealth;
        } else {
            PlayedCharacterInfo info = FindPlayedInfo(character.Id);
            if(info != null) {
                h = info.Health;
                maxH = info.MaxHealth;
            }
        }
    }

    /// <summary>
    /// Acts only on the kill that ends the wave: slow motion if the enemy's cover asks for it,
    /// otherwise the music is ended.
    /// </summary>
    private void GameEvents_EnemyKilled(GameEvents.EnemyKilledEventArgs args) {
        if(IsWaveEnded) {
            if(args.Enemy.CurrentCover.SlowMotion) {
                if(EndSlowMotion.Instance != null) {
                    EndSlowMotion.Instance.SlowTime(args.Enemy);
                }
            } else {
                if(GameMusicPlayer.Instance != null) {
                    GameMusicPlayer.Instance.End();
                }
            }
        }
    }

    /// <summary>
    /// A wave ends when no enemy is alive and the current spawner has finished; IsLastEnemy is the
    /// same test made one kill earlier.
    /// </summary>
    public bool IsWaveEnded {
        get {
            return ActorManager.EnemyAliveCount == 0 && LocationHost.CurrentLocation.Spawner.IsCompleted;
        }
    }

    public bool IsLastEnemy {
        get {
            return ActorManager.EnemyAliveCount == 1 && LocationHost.CurrentLocation.Spawner.IsCompleted;
        }
    }

    /// <summary>
    /// The score is floored after scaling, so 15 points at a factor of 1.5 adds 22. Negative scores
    /// are scaled too (-15 becomes -23) and raise no score event.
    /// </summary>
    public void AddScore(int score) {
        _Score += Mathf.FloorToInt(score * _ScoreFactor);

        if(score > 0) {
            GameEvents.RaisePlayerEarnedScore();
        }
    }

    /// <summary>
    /// The stage XP and score bonus apply only outside arena, after the last wave or a win once the
    /// end-of-level flag is set, and only on the first completion. Successful missions then add XP
    /// and are marked passed. Both happen before the score reaches Database.Sell, so the bonuses
    /// are included. IsWin reflects whether the player is alive at this moment.
    /// </summary>
    public void SaveScoreToDatabas() {
        if(_Stage.CombatType != CombatType.Arena) {
            if(EnemySpawnerFeed.Instance.IsLastWave || _WinStage) {
                if(_EndOfLevel) {
                    if(Database.IsStageNotCompletedBefore(_Stage)) {
                        _Xp += _Stage.Xp;
                        _Score += _Stage.Score;
                    }

                    Database.AddCompletedStage(_Stage);
                }
            }
        }

        #region Google Analytics
        if(_Stage.CombatType == CombatType.Arena && GoogleAnalytics.Analytics != null) {
            GoogleAnalytics.Analytics.LogEvent("Arena", "Kill Count", _Area.name, DeadCount);
        }
        #endregion

        #region Mission
        if(_Missions != null) {
            foreach(Mission m in _Missions) {
                if(m != null) {
                    if(m.IsSucceed) {
                        _Xp += m.Xp;

                        Database.PassMission(m.Data.Id);
                    }
                }
            }
        }
        #endregion

        Database.Sell((int)_Score);

        Database.SetBestKill((int)_DeadCount);

        GlobalSettings.IsWin = !ActorManager.Player.Health.IsDead;
    }

    /// <summary>
    /// Freezes the player and the timer, then moves the AllDead handler from the old spawner to the
    /// new one, so only the current location reports its wave. After the first location, the player
    /// is sent to the previous location's slip cover and a 1.75 s delay starts, with the fade
    /// starting FadeOutTime before it ends. On the first location, the player is placed at the
    /// start point and the delay is zero.
    /// </summary>
    private void SwitchLocation() {
        _Player.Health.Invincible = true;

        GameInput.InputEnable = false;

        EnemyPicker.Instance.enabled = false;

        if(GameTimer.Instance != null) {
            GameTimer.Instance.Pause();
        }

        if(LocationHost.CurrentLocation != null) {
            LocationHost.CurrentLocation.Spawner.AllDead -= Spawner_AllDead;
            LocationHost.CurrentLocation.Spawner.enabled = false;
        }

        LocationHost.NextLocation();

        LocationHost.CurrentLocation.Spawner.AllDead += Spawner_AllDead;

        _Player.Covers = LocationHost.CurrentLocation.PlayerCovers;

        if(LocationHost.PreLocation != null) {
            LocationHost.PreLocation.SlipCover.IgnoreBackToCover = true;
            _Player.SwitchTo(LocationHost.PreLocation.SlipCover);

            PlayerCamera.enabled = false;
        } else {
            _Player.transform.position = LocationHost.CurrentLocation.PlayerStartPoint.position;
            _Player.transform.rotation = LocationHost.CurrentLocation.PlayerStartPoint.rotation;

            _Player.SwitchTo(LocationHost.CurrentLocation.PlayerCovers.StartCover);
        }

        if(FootStepSoundManager.Instance != null) {
            FootStepSoundManager.Instance.ChangeLocation();
        }

        if(LocationHost.PreLocation != null) {
            _SwitchDelayTW.Begin(1.75f);
            _FadeTW.Begin(_SwitchDelayTW.Length - _Fading.FadeOutTime);
        } else {
            _SwitchDelayTW.Begin(0);
        }

        // The new spawner stays disabled with a zero spawn count until the arrival step in Update.
        LocationHost.CurrentLocation.Spawner.enabled = false;
        LocationHost.CurrentLocation.Spawner.SpawnCount = 0;

    }

    /// <summary>
    /// Runs when the current spawner reports all its enemies dead. The player is stood up, made
    /// invincible and loses input. On the last wave a 3 s end-level countdown starts; otherwise the
    /// next location switch is scheduled after LocationInterval seconds.
    /// </summary>
    private void Spawner_AllDead(object sender, EventArgs e) {
        #region EndLevel
        _Player.LeanDown(false);

        _Player.Health.Invincible = true;

        GameInput.InputEnable = false;

        if(GameTimer.Instance != null) {
            GameTimer.Instance.Pause();
        }

        if(EnemySpawnerFeed.Instance.IsLastWave) {
            _EndLevelTW.Begin(3f);

            PauseMenu.Instance.PlayerQuit = true;

            _EndOfLevel = true;
        } else {
            _SwitchLocationTW.Begin(LocationInterval);
        }
        #endregion
    }

    /// <summary>
    /// A paused game skips all timers. At most one of the end-level, location, delay and cutscene
    /// branches runs per frame, in that priority, and an enabled end-level timer blocks the rest
    /// even before it is over.
    /// </summary>
    protected override void Update() {
        if(Global.IsGamePaused) {
            return;
        }

        if(_EndLevelTW.IsEnabled) {
            if(_EndLevelTW.IsOver) {
                _EndLevelTW.End();

                if(LevelScoreboard.Instance != null) {
                    LevelScoreboard.Instance.Show();
                }
            }
        } else if(_SwitchLocationTW.IsEnabledAndOver) {
            _SwitchLocationTW.End();

            SwitchLocation();

        } else if(_SwitchDelayTW.IsEnabledAndOver) {
            _SwitchDelayTW.End();

            // Arrival: the player moves to the start point and the intro cutscene plays for its
            // EndTime, with a fade starting FadeOutTime before it ends; dead bodies left from the
            // old location are removed.
            _Player.transform.position = LocationHost.CurrentLocation.PlayerStartPoint.position;
            _Player.transform.rotation = LocationHost.CurrentLocation.PlayerStartPoint.rotation;

            _Player.SwitchTo(LocationHost.CurrentLocation.PlayerCovers.StartCover);

            if(FootStepSoundManager.Instance != null) {
                FootStepSoundManager.Instance.ChangeLocation();
            }

            _CutsceneTW.Begin(LocationHost.CurrentLocation.StartCutscene.EndTime);
            _FadeTW.Begin(_CutsceneTW.Length - _Fading.FadeOutTime);

            LocationHost.CurrentLocation.StartCutscene.Seek(0);
            LocationHost.CurrentLocation.StartCutscene.Play();

            PlayerCamera.enabled = false;

            ActorManager.DestroyAllDeadBodies();

            // In the editor with TestMode set, the spawner gets no spawn count, so no enemies
            // come. Otherwise Statics.NextLevel is skipped while WaveNumber is below 1, the next
            // wave starts, and the spawner is enabled with a spawn count of 2.
            if(TestMode && Application.isEditor) {
                LocationHost.CurrentLocation.Spawner.SpawnCount = 0;
            } else {
                if(EnemySpawnerFeed.Instance.WaveNumber >= 1) {
                    Statics.NextLevel(_Area.XpFactor, _Area.ScoreFactor);
                }

                EnemySpawnerFeed.Instance.StartNextWave();

                LocationHost.CurrentLocation.Spawner.Feed = EnemySpawnerFeed.Instance;

                LocationHost.CurrentLocation.Spawner.SpawnCount = 2;
                LocationHost.CurrentLocation.Spawner.enabled = true;
            }

            // After this only the current location's scene objects stay active.
            if(LocationHost.PreLocation != null && LocationHost.PreLocation.SceneObjects != null) {
                LocationHost.PreLocation.SceneObjects.Activate(false);
            }

            if(LocationHost.CurrentLocation != null && LocationHost.CurrentLocation.SceneObjects != null) {
                LocationHost.CurrentLocation.SceneObjects.Activate(true);
            }
            
        } else if(_CutsceneTW.IsEnabledAndOver) {
            // Intro over: the camera is turned on and snapped to the start cover, and the player
            // becomes vulnerable again.
            _CutsceneTW.End();

            PlayerCamera.enabled = true;

            LocationHost.CurrentLocation.PlayerCovers.StartCover.UnLeanCamera();

            PlayerCamera.FastUpdate();

            _Player.Health.Invincible = false;

            #region Kill 5 Waves
            // In an arena on wave 1, with the first utility flag set, waves are skipped. Fifty
            // random enemy scores are drawn across four waves (12, 12, 12 and 14), each wave is
            // advanced with Statics.NextLevel applied, and Kill5WavesCoroutine credits the kills.
            // Otherwise control returns through EndSwitchLocation.
            if(_Stage.CombatType == CombatType.Arena
               && EnemySpawnerFeed.Instance.WaveNumber == 1
               && Database.GetUtilities()[0]) {

                _Kill5WavesScores = new int[50];

                for(int i = 0; i < 12; i++) {
                    _Kill5WavesScores[i] = EnemySpawnerFeed.Instance.GetRandomEnemyScore();
                }
                EnemySpawnerFeed.Instance.StartNextWave();
                Statics.NextLevel(_Area.XpFactor, _Area.ScoreFactor);

                for(int i = 12; i < 24; i++) {
                    _Kill5WavesScores[i] = EnemySpawnerFeed.Instance.GetRandomEnemyScore();
                }
                EnemySpawnerFeed.Instance.StartNextWave();
                Statics.NextLevel(_Area.XpFactor, _Area.ScoreFactor);

                for(int i = 24; i < 36; i++) {
                    _Kill5WavesScores[i] = EnemySpawnerFeed.Instance.GetRandomEnemyScore();
                }
                EnemySpawnerFeed.Instance.StartNextWave();
                Statics.NextLevel(_Area.XpFactor, _Area.ScoreFactor);

                for(int i = 36; i < 50; i++) {
                    _Kill5WavesScores[i] = EnemySpawnerFeed.Instance.GetRandomEnemyScore();
                }
                EnemySpawnerFeed.Instance.StartNextWave();
                Statics.NextLevel(_Area.XpFactor, _Area.ScoreFactor);

                StartCoroutine(Kill5WavesCoroutine());

            } else {
                EndSwitchLocation();
            }
            #endregion
        }

        // Checked apart from the chain above, so a fade can fire in the same frame as another
        // step.
        if(_FadeTW.IsEnabledAndOver) {
            _FadeTW.End();

            _Fading.Fade();
        }

        base.Update();
    }

    /// <summary>
    /// Hands control back after an intro: input, enemy picker, music, title, timer and
    /// vulnerability. For area 1 and stage 11001 the tutorial is told it has ended and the picker
    /// is turned back off.
    /// </summary>
    private void EndSwitchLocation() {
        GameInput.InputEnable = true;

        EnemyPicker.Instance.enabled = true;

        if(GameMusicPlayer.Instance != null) {
            GameMusicPlayer.Instance.Play();
        }

        if(StartupTitle.Instance != null) {
            StartupTitle.Instance.Show();
        }

        if(GameTimer.Instance != null) {
            GameTimer.Instance.Resume();
        }

        if(Tutorials.Instance != null) {
            bool isTutorialEnd = (_Area.Id == 1 && _Stage.Id == 11001);
            Tutorials.Instance.Check(isTutorialEnd);
            if(isTutorialEnd) {
                EnemyPicker.Instance.enabled = false;
            }
        }

        _Player.Health.Invincible = false;
    }

    public float GetExtraBulletDamage() {
        return 1;
    }

    /// <summary>
    /// Adds the area's base health and grows the initial health linearly with each wave after the
    /// first. Base 10, initial 100 and factor 0.2 on wave 3 give 10 + 100 + 100 x 0.4 = 150; wave 1
    /// gives 110.
    /// </summary>
    internal float GetEnemyHealth(float initialHealth) {
        return _Area.BaseEnemyHealth + initialHealth +
            initialHealth * (_Area.EnemyHealthFactor * (EnemySpawnerFeed.Instance.WaveNumber - 1));
    }

    /// <summary>
    /// Replays the skipped waves as a quick tally while the player is invincible. Mortars fall at
    /// the start and at kills 0, 18 and 36, and each of the 50 stored scores is credited as a kill
    /// with no XP every 0.05 s, followed by 2 s before EndSwitchLocation.
    /// </summary>
    IEnumerator Kill5WavesCoroutine() {
        _Player.Health.Invincible = true;

        SpawnRandomMortar();

        yield return new WaitForSeconds(2f);

        for(int i = 0; i < 50; i++) {
            AddDeadBudy(_Kill5WavesScores[i], 0);

            if(i % 18 == 0) {
                SpawnRandomMortar();
            }

            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(2f);

        EndSwitchLocation();

        yield return null;
    }

    /// <summary>
    /// Targets a point 15 units ahead of the player's cover along the camera's horizontal view
    /// direction, scattered by a random offset of up to 10 units on the ground plane; nothing
    /// spawns without a player.
    /// </summary>
    void SpawnRandomMortar() {
        IActor actor = ActorManager.Player;
        if(actor == null) {
            return;
        }

        Vector3 camDir = Camera.main.transform.forward;
        camDir.y = 0;

        Vector2 offset = UnityEngine.Random.insideUnitCircle * 10;

        Vector3 targetPosition =
            actor.CurrentCover.transform.position + camDir.normalized * 15f + new Vector3(offset.x, 0, offset.y);

        MortarLauncher.SpawnMortar(targetPosition);
    }

    /// <summary>
    /// Only acts for a living player: it stops spawning and freezes the player. WinGameCoroutine
    /// then drops six mortars half a second apart, kills every remaining enemy and starts a 5 s
    /// end-level countdown, with _WinStage set so the stage counts as completed.
    /// </summary>
    public void WinGame() {
        if(ActorManager.Player != null && !ActorManager.Player.Health.IsDead) {
            _Player.LeanDown(false);

            _Player.Health.Invincible = true;

            GameInput.InputEnable = false;

            LocationHost.CurrentLocation.Spawner.SpawnCount = 0;
            LocationHost.CurrentLocation.Spawner.enabled = false;

            StartCoroutine(WinGameCoroutine());
        }
    }

    IEnumerator WinGameCoroutine() {
        for(int i = 0; i < 6; i++) {
            SpawnRandomMortar();

            yield return new WaitForSeconds(.5f);
        }

        LocationHost.CurrentLocation.Spawner.KillAllAlives();

        _EndLevelTW.Begin(5f);

        PauseMenu.Instance.PlayerQuit = true;

        _EndOfLevel = true;

        _WinStage = true;

        if(GameMusicPlayer.Instance != null) {
            GameMusicPlayer.Instance.End();
        }

        yield return null;
    }

    /// <summary>
    /// Deals damage of 1000000 with DamageType 100 to a living player, then lowers the camera's
    /// custom offset height to 0.5 if the main camera has a PlayerCamera.
    /// </summary>
    public void KillPlayer() {
        if(ActorManager.Player != null && !ActorManager.Player.Health.IsDead) {
            ActorManager.Player.Events.RaiseDamage(this,
                new DamageEventArgs(1000000) { DamageType = 100 }
            );

            PlayerCamera pc = Camera.main.GetComponent<PlayerCamera>();
            if(pc != null) {
                Vector3 o = pc.CustomOffset;
                o.y = 0.5f;
                pc.CustomOffset = o;
            }
        }
    }
}
