/*
 * Holds the starting gems and energy taken from the game settings, plus a flag saved in
 * PlayerPrefs recording whether they were given. Init must run before the values are read. Apply
 * only sets the flag and does not grant anything itself.
 */
using UnityEngine;

public class InitialPayload
{
    public static int gems = 0;
    public static int energy;
    public static bool hasBeenApplied = false;
    public static void Init()
    {
        hasBeenApplied = PlayerPrefs.GetInt("initApplied", 0) == 1;
        gems = (int)GameSettings.instance.definition.startGems1;
        energy = (int)GameSettings.instance.definition.startEnergy;
    }

    public static void Apply()
    {
        PlayerPrefs.SetInt("initApplied", 1);
        hasBeenApplied = true;
    }
}
