/*
 * Describes the current level's mode, vehicle and end mode, plus its session counters and per-play
 * state.
 */
using System;
using UnityEngine;

[Serializable]
public class Level
{
    /* Variables */
    public StageType stageType;
    public GameMode gameMode;
    public VehicleID vehicleID;
    public LevelEndMode levelEndMode;
    public Session session;
    public Play play;

    public Level()
    {
        this.session = new Session();
        this.play = new Play();
    }

    /* Methods */
    public void InitPlay(Currency coins)
    {
        // Counts the play in the session before Play.Init resets coins and stats.
        this.session.totalPlays++;
        this.play.Init(coins);
    }
    public void InitPlay()
    {
        this.session.totalPlays++;
        this.play.Init();
    }
}
