/*
 * Lists the game's states, covering startup and device selection, menus, normal and challenge
 * play, pausing, briefing, and the round or mission outcomes.
 */
using System;

namespace Bomber
{
    /// <summary>
    /// Enum for the game states
    /// </summary>
    public enum States
    {
        SplashScreen,
        MUPulled,
        GetDevice,
        TrialMode,
        Introduction,
        LocalProfile,
        NoDeviceChoosen,
        Loading,
        Menu,
        Running,
        ChallengeRunning,
        Paused,
        Briefing,
        GameOver,
        LostRound,
        Controls,
        MissionCompleted,
        MissionFailed,
        Upgrade,
        Promoting
       
    }
}
