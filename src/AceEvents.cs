using System;

/// <summary>
/// The game's static event hub. Scripts subscribe with += and raise the fields directly; the
/// sender carries the value (a mode, an amount, a name) and the EventArgs are unused.
/// </summary>
public class AceEvents
{
    public static EventHandler OnGameStart;
    public static EventHandler OnGameEnd;
    public static EventHandler OnMissionComplete;
    public static EventHandler OnEnemyDestroyed;
    public static EventHandler OnPlayerRespawn;
    public static EventHandler OnPlayerHealthPickup;
    public static EventHandler OnDamageForPlayer;
    public static EventHandler HealthFullFillForPlayer;
    public static EventHandler GratificationText;
    public static EventHandler AceActionCall;
    public static EventHandler AddScore;
    public static EventHandler AddCoins;
    public static EventHandler UpdateHeightUi;
    public static EventHandler MissionInfoEnable;
    public static EventHandler MissionInfoDisable;
    public static EventHandler MisionInfoTimeSet;
    public static EventHandler ShakeCameraSmall;
    public static EventHandler ShakeCameraBig;
    public static EventHandler RestartRadar;
    public static EventHandler isEnemyOnSight;
    public static EventHandler BulletsLoad;
    public static EventHandler MissileLoad;
    public static EventHandler OnBulletHitCount;
    public static EventHandler CheckIfVideoAvailable;
    public static EventHandler SybefenTweenCall;

    // The sender is the name of the AudioSource to play or stop.
    public static EventHandler playloopsounds;
    public static EventHandler stoploopsounds;
    public static EventHandler playSingleshotsounds;
}
