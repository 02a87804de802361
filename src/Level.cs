/*
 * Keeps the current run's choices in static fields, which hold across scene loads for as long as
 * the program runs, and saves settings and unlocks through PlayerPrefs, one int key each, per
 * vehicle for purchases.
 */
using UnityEngine;

/// <summary>
/// Values of the current run, plus saved settings and unlocks (PlayerPrefs; unset keys read 0).
/// </summary>
public static class Level
{
    /// <summary>
    /// All start at 0; StartGame sets loadGame to 1, and LoadGameplay then loads 'Map' + map.
    /// </summary>
    public static int freight, loadGame, map, multiplayer;
    public static int weather; // 0 clear, 1 rain, 2 snow, 3 fog
    public static int night;   // 0 day, 1 night

    public static int GetVehicle() { return PlayerPrefs.GetInt("Vehicle"); }
    public static void SetVehicle(int v) { PlayerPrefs.SetInt("Vehicle", v); }

    /// <summary>
    /// A running sum: PopupXP adds each award to it.
    /// </summary>
    public static int GetTotalXP() { return PlayerPrefs.GetInt("TotalXP"); }
    public static void SetTotalXP(int xp) { PlayerPrefs.SetInt("TotalXP", xp); }

    public static int GetFbShareUnlockVehicle() { return PlayerPrefs.GetInt("FbShareUnlockVehicle"); }
    public static void SetFbShareUnlockVehicle(int value) { PlayerPrefs.SetInt("FbShareUnlockVehicle", value); }

    /// <summary>
    /// One key per vehicle, e.g. 'PurchasedVehicle3'; purchases write 1.
    /// </summary>
    public static int GetPurchasedVehicle(int v) { return PlayerPrefs.GetInt("PurchasedVehicle" + v); }
    public static void SetPurchasedVehicle(int v, int value) { PlayerPrefs.SetInt("PurchasedVehicle" + v, value); }

    // 0 km/h, 1 mph
    public static int GetSpeed() { return PlayerPrefs.GetInt("Speed"); }
    public static void SetSpeed(int value) { PlayerPrefs.SetInt("Speed", value); }

    public static void SetGameRated(int value) { PlayerPrefs.SetInt("GameRated", value); }

    public static int GetFbLogin() { return PlayerPrefs.GetInt("FbLogin"); }

    public static void SetFbLiked(int value) { PlayerPrefs.SetInt("FbLiked", value); }
}
