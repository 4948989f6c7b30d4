/*
 * Regenerates each character's energy by one point per UpdateInterval seconds of real time and
 * charges energy when a stage is entered. SetGameStartDateTime credits time passed since the
 * stored Database.SaveTime, then sets _LastUpdateTime so that the unused part of an interval
 * carries over. After that, Update calls UpdateEnergy whenever a full interval has elapsed, saves
 * the game and raises Tick. GoToGame charges a character once until BackToBase clears
 * _EnteredGames, and characters in that list skip regeneration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameClock : MonoBehaviour
{
    private DateTime _GameStartDateTime;
    private float _LastSaveTime;
    private float _LastUpdateTime;
    private List<int> _EnteredGames;

    public static GameClock Instance { get; private set; }
    public int UpdateInterval = 300;

    public void SetGameStartDateTime(DateTime dt)
    {
        var save = Database.SaveTime;
        _GameStartDateTime = dt;

        // Offline time is credited only when the new start time is later than the stored save
        // time.
        if (save.Year > 0 && dt > save)
        {
            var diff = dt - save;

            // Integer division turns seconds into whole minutes, so 300 gives 5.
            var totalMinuteInterval = UpdateInterval / 60;
            var diffTotalMinute = (int)diff.TotalMinutes;

            if (diffTotalMinute >= totalMinuteInterval)
            {
                foreach (var c in Database.GetItems(ItemType.Character))
                {
                    var cData = (CharacterData)c;
                    var sc = Database.GetCharacter(cData.Id);
                    // For example, 23 minutes offline with a 5-minute interval adds 4 points,
                    // capped at MaxEnergy.
                    sc.Energy = Mathf.Min(cData.MaxEnergy, sc.Energy + (diffTotalMinute / totalMinuteInterval));
                    Database.SetCharacter(sc);
                }

                _LastSaveTime = Time.realtimeSinceStartup;
                Database.SaveTime = dt;
                Database.SaveGame();

                // Continuing the example, 23 becomes 20, so the 3 leftover minutes remain in diff.
                diffTotalMinute = (diffTotalMinute / totalMinuteInterval) * totalMinuteInterval; // tam kerelerini al
                diff -= TimeSpan.FromMinutes(diffTotalMinute); // geriye kalani yeni bir ara icin kullan
            }

            // Backdating by the leftover makes the next tick come 2 minutes later instead of a
            // full interval.
            _LastUpdateTime = Time.realtimeSinceStartup - (float)diff.TotalSeconds;
        }
    }

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            _EnteredGames = new List<int>();
        }
    }

    public void GoToGame(int characterId)
    {
        // Repeated calls for the same character charge energy only once until BackToBase runs.
        if (!_EnteredGames.Contains(characterId))
        {
            _EnteredGames.Add(characterId);
            var savedCharacter = Database.GetCharacter(characterId);
            var stageData = (StageData)Database
                .GetSelectedItem(ItemType.Stage);

            savedCharacter.Energy -= stageData.RequiredEnergy;
            if (savedCharacter.Energy < 0)
            {
                savedCharacter.Energy = 0;
            }

            Database.SetCharacter(savedCharacter);
            Database.SaveGame();
        }
    }

    public void BackToBase()
    {
        _EnteredGames.Clear();
    }

    public void SaveGameTime()
    {
        // Save time is the start time plus seconds since launch.
        Database.SaveTime = _GameStartDateTime.AddSeconds(Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Enerjiyi glenebilir max degere kadar arttirir
    /// </summary>
    private void UpdateEnergy()
    {
        // Regeneration and saving happen only after the last save time, which SetGameStartDateTime
        // may set.
        if (_LastSaveTime < Time.realtimeSinceStartup)
        {
            // For example, with _LastUpdateTime 0, an interval of 300 and the clock at 650, this
            // gives 300; the loop grants a point and reaches 600, grants a second point and
            // reaches 900, then stops.
            _LastUpdateTime += UpdateInterval;

            do
            {
                foreach (var c in Database.GetItems(ItemType.Character))
                {
                    if (!_EnteredGames.Contains(c.Id))
                    {
                        var cData = (CharacterData)c;
                        var sc = Database.GetCharacter(cData.Id);

                        if (sc.Energy < cData.MaxEnergy)
                        {
                            sc.Energy++;
                            Database.SetCharacter(sc);
                        }
                    }
                }
                _LastUpdateTime += UpdateInterval;
            }
            while (_LastUpdateTime <= Time.realtimeSinceStartup);

            // Resetting to the current time drops the partial interval, which is the 50 seconds in
            // the example.
            _LastUpdateTime = Time.realtimeSinceStartup;
            _LastSaveTime = Time.realtimeSinceStartup;
            SaveGameTime();
            Database.SaveGame();
        }
    }

    private void Update()
    {
        if (_LastUpdateTime + UpdateInterval <= Time.realtimeSinceStartup)
        {
            UpdateEnergy();
            OnTick();
        }
    }

    private void OnTick()
    {
        if (Tick != null)
        {
            Tick(this, EventArgs.Empty);
        }
    }

    public int TimeLeft
    {
        get
        {
            // Seconds until the next regeneration, truncated; this goes negative if Update has not
            // yet caught up.
            return (int)(_LastUpdateTime + UpdateInterval - Time.realtimeSinceStartup);
        }
    }

    public event EventHandler Tick;
}
