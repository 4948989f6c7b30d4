/// <summary>
/// Holds shared game constants and formulas: XP level thresholds, a rounded price progression and a
/// static table of score and XP rewards per enemy type. NextLevel raises each entry's rewards from
/// its base values up to caps, and ResetLevel returns them to the base values. GetScore and GetXp
/// index the table by the enemy type's numeric value, so the table's order must match the EnemyType
/// values.
/// </summary>
public class Statics {
    public const float EnemyFireWaveIncreamentFactor = 0.1f;
    public const int EnergyUnitPrice = 300;

    class ScoreInfo {
        public EnemyType Type;
        public int BaseXp;
        public int BaseScore;
        public int Xp;
        public int Score;
        public int MaxXp;
        public int MaxScore;
    }

   /// <summary>
   /// The initializers set only base and max values, so Xp and Score read as zero until ResetLevel
   /// or NextLevel sets them.
   /// </summary>
   static ScoreInfo[] _Scores = new ScoreInfo[] {
        new ScoreInfo() { Type = EnemyType.Soldier, BaseScore = 30, BaseXp = 22, MaxScore = 300, MaxXp = 300 },
        new ScoreInfo() { Type = EnemyType.GrenadeMan, BaseScore = 45, BaseXp = 30, MaxScore = 450, MaxXp = 350 },
        new ScoreInfo() { Type = EnemyType.RpgMan, BaseScore = 80, BaseXp = 50, MaxScore = 800, MaxXp = 500 },
        new ScoreInfo() { Type = EnemyType.MmgMan, BaseScore = 100, BaseXp = 70, MaxScore = 1000, MaxXp = 700 },
        new ScoreInfo() { Type = EnemyType.ShotgunMan, BaseScore = 40, BaseXp = 40, MaxScore = 400, MaxXp = 400 },
        new ScoreInfo() { Type = EnemyType.SniperMan, BaseScore = 100, BaseXp = 60, MaxScore = 1000, MaxXp = 600 },
    };

    /// <summary>
    /// Level thresholds are cumulative sums of (i + 2) * 500: 1000, 2500, 4500, 7000 and so on. For
    /// example, xp 3000 passes 1000 and 2500 but is below 4500, so the method returns level 2.
    /// </summary>
    public static int GetXpLevel(long xp) {
        if (xp < 1000) {
            return 0;
        }

        long nextLevelXp = 0;

        for (int i = 0; i < 900000; i++) {
            nextLevelXp += (i + 2) * 500;

            if (xp < nextLevelXp) {
                return i;
            }
        }

        return 1000;
    }

    /// <summary>
    /// Sums the same terms for indices 0 through currentLevel, giving the XP at which the next
    /// level starts. Level 1 gives 1000 + 1500 = 2500, which matches GetXpLevel.
    /// </summary>
    public static long GetNextXpLevel(int currentLevel) {
        if (currentLevel == 0) {
            return 1000;
        }
        long nextLevelXp = 0;
        for (int i = 0; i < currentLevel + 1; i++) {
            nextLevelXp += (i + 2) * 500;
        }
        return nextLevelXp;
    }

    /// <summary>
    /// Each price is the previous one grown by factor, rounded, then cut down to a multiple of 100;
    /// prices[0] is the seed. With 1000 and factor 0.25 the result is 1000, 1200, 1500, 1800.
    /// </summary>
    public static void CalcPrice(ref int[] prices, float factor) {
        for (int i = 1; i < prices.Length; i++) {
            int temp = UnityEngine.Mathf.RoundToInt(prices[i - 1] + (prices[i - 1] * factor));
            prices[i] = temp - (temp % 100);
        }
    }

    /// <summary>
    /// Score always grows by BaseScore times scoreFactor per call, capped at MaxScore; for Soldier
    /// with 0.5 that is 30, 45, 60, up to 300. Under Persian, XP grows from its current value, for
    /// example 22 plus the floor of 2.2 gives 24, and it is not capped. Otherwise XP grows by
    /// BaseXp times xpFactor per call, capped at MaxXp.
    /// </summary>
    public static void NextLevel(float xpFactor, float scoreFactor) {
        for (int i = 0; i < _Scores.Length; i++) {
            if (TextManager.MyInstance != null && TextManager.MyInstance.Persian) {
                _Scores[i].Xp += UnityEngine.Mathf.FloorToInt(_Scores[i].Xp * xpFactor);
            } else {
                _Scores[i].Xp += UnityEngine.Mathf.FloorToInt(_Scores[i].BaseXp * xpFactor);
            }
            _Scores[i].Score += UnityEngine.Mathf.FloorToInt(_Scores[i].BaseScore * scoreFactor);

            if (TextManager.MyInstance == null || !TextManager.MyInstance.Persian) {
                _Scores[i].Xp = UnityEngine.Mathf.Min(_Scores[i].Xp, _Scores[i].MaxXp);
            }
            _Scores[i].Score = UnityEngine.Mathf.Min(_Scores[i].Score, _Scores[i].MaxScore);
        }
    }

    public static void ResetLevel() {
        for (int i = 0; i < _Scores.Length; i++) {
            _Scores[i].Xp = _Scores[i].BaseXp;
            _Scores[i].Score = _Scores[i].BaseScore;
        }
    }

    /// <summary>
    /// A type whose numeric value falls outside 0 to 5 is outside the six-entry table and throws.
    /// </summary>
    public static int GetScore(EnemyType type) {
        return _Scores[(int)type].Score;
    }

    public static int GetXp(EnemyType type) {
        return _Scores[(int)type].Xp;
    }

    /// <summary>
    /// Rounds to the nearest multiple of round, with halves going up: Round(149, 100) gives 100,
    /// and Round(150, 100) gives 200.
    /// </summary>
    public static int Round(int value, int round) {
        var r = value % round;
        if (r < round / 2) {
            value -= r;
        }
        if (r >= round / 2) {
            value += round - r;
        }
        return value;
    }
}
