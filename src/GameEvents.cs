/*
 * Static hub of game-wide events. Each Raise method invokes its event only when something is
 * subscribed, so raising one with no listeners does nothing. EnemyKilled wraps the killed enemy in
 * EnemyKilledEventArgs, PlayerDamaged forwards the caller's sender and damage arguments, and the
 * other events pass a null sender with EventArgs.Empty. GameController subscribes to EnemyKilled
 * and raises PlayerEarnedScore from AddScore.
 */
using Skill.Framework;
using System;

public static class GameEvents {

    public static event EnemyKilledEventHandler EnemyKilled;

    public delegate void EnemyKilledEventHandler(EnemyKilledEventArgs args);

    /// <summary>
    /// Enemy is set only by the constructor, so handlers see the enemy passed to RaiseEnemyKilled.
    /// </summary>
    public class EnemyKilledEventArgs : EventArgs {
        public EnemyKilledEventArgs(EnemyController enemy) {
            Enemy = enemy;
        }

        public EnemyController Enemy {
            get;
            private set;
        }
    }

    public static void RaiseEnemyKilled(EnemyController enemy) {
        if(EnemyKilled != null)
            EnemyKilled(new EnemyKilledEventArgs(enemy));
    }

    public static event DamageEventHandler PlayerDamaged;

    public static void RaisePlayerDamaged(object sender, DamageEventArgs args) {
        if(PlayerDamaged != null)
            PlayerDamaged(sender, args);
    }

    public static event EventHandler PlayerEarnedScore;

    public static void RaisePlayerEarnedScore() {
        if(PlayerEarnedScore != null) {
            PlayerEarnedScore(null, EventArgs.Empty);
        }
    }

    public static event EventHandler PlayerCoverd;

    public static void RaisePlayerCoverd() {
        if(PlayerCoverd != null) {
            PlayerCoverd(null, EventArgs.Empty);
        }
    }

    public static event EventHandler PlayerLeanDown;

    public static void RaisePlayerLeanDown() {
        if(PlayerLeanDown != null) {
            PlayerLeanDown(null, EventArgs.Empty);
        }
    }

    public static event EventHandler BoosterExecuted;

    public static void RaiseBoosterExecuted() {
        if(BoosterExecuted != null) {
            BoosterExecuted(null, EventArgs.Empty);
        }
    }
}
