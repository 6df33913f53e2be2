using System;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The game's events, PlayerPrefs and the scene are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from an empty engine and the game's statics at their start
/// values, and leaves the engine empty.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        EngineHost.Reset();
        foreach (Type type in new[] { typeof(AceEvents), typeof(OnpointerDown), typeof(HealthController), typeof(EnemyMissileController), typeof(MissileController) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.FieldType == typeof(EventHandler))
                    field.SetValue(null, null);
            }
        }
        GameController.Static = null;
        GameController.PlayerRemainingHealth = 0;
        HealthController.lastHealthPickUpTime = 0;
        Sybefen_InGameUiController.canShowRewardAd = false;
        Sybefen_InGameUiController.BulletHitCount = 0;
        FbManager.count = 0;
        AceResolutionManager.count = 0;
        MissionFail.currentTime = -60f;
        JoystickMobile.delta = Vector2.zero;
        ReadXML.isAddSkip = false;
        ReadXML.crossPromoLink = null;
        ReadXML.rateme_id = null;
        FB.ShareCancels = false;
        FB.ShareError = null;
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    /// <summary>
    /// Loads the example's level scene under this name, the phone held at the neutral tilt.
    /// </summary>
    protected static LevelScene LoadLevel(string name = "Level01")
    {
        LevelScene.Register(name);
        EngineHost.SetTilt(new Vector3(0, -0.85f, 0));
        EngineHost.LoadScene(name);
        return LevelScene.Current;
    }

    /// <summary>
    /// Presses Space on the start screen and waits until the HUD shows.
    /// </summary>
    protected static void StartGame()
    {
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Run(2.5f);
    }

    protected static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go;
    }
}
