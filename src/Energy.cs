/*
 * Keeps the player's energy and a timestamp in one lazily created instance and copies both to and
 * from PlayerPrefs. Load must run before the properties are read, or they stay at zero. Save
 * writes back whatever the instance holds.
 */
using System;
using UnityEngine;

public class Energy
{
  private static Energy INSTANCE;

  private Energy()
  {
  }

  public static Energy GetInstance()
  {
    if (Energy.INSTANCE == null)
      Energy.INSTANCE = new Energy();
    return Energy.INSTANCE;
  }

  public int CurrentEnergy { get; set; }

  public long LastTimeStampTicks { get; set; }

  public static void Load()
  {
    // On first run the prefs are written with full energy, then read back like any other run.
    if (!PlayerPrefs.HasKey("Energy_CurrentEnergy"))
    {
      PlayerPrefs.SetInt("Energy_CurrentEnergy", 100);
      // The timestamp is stored as a string of DateTime ticks because PlayerPrefs has no long
      // setter, and Load turns it back into a number with long.Parse.
      PlayerPrefs.SetString("Energy_LastTimeStampTicks", DateTime.Now.Ticks.ToString());
    }
    Energy.GetInstance().CurrentEnergy = PlayerPrefs.GetInt("Energy_CurrentEnergy");
    Energy.GetInstance().LastTimeStampTicks = long.Parse(PlayerPrefs.GetString("Energy_LastTimeStampTicks"));
  }

  public static void Save()
  {
    PlayerPrefs.SetInt("Energy_CurrentEnergy", Energy.GetInstance().CurrentEnergy);
    PlayerPrefs.SetString("Energy_LastTimeStampTicks", Energy.GetInstance().LastTimeStampTicks.ToString());
  }
}
