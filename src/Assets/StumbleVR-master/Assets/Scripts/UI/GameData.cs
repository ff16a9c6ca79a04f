/*
 * Keeps coins and two distance values in step between PlayerPrefs and a per-user file named from
 * the UserID pref under persistentDataPath/SavedGames. SaveGame writes the three values as one
 * semicolon-separated UTF-8 string. LoadGame parses that string, copies the values into
 * PlayerPrefs and saves them, while LoadPlayerPrefs only reads PlayerPrefs. Both file methods
 * return early when the UserID pref is empty or unset.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

// La partida guardada del usuario conectado (UserID)
public class GameData {
    public int coins;
    public float Mision1TotalDistance;
    public float Mision1Distance;

    string GetRutaPartida()
    {
        return Path.Combine(Application.persistentDataPath, "SavedGames", PlayerPrefs.GetString("UserID") + ".sav");
    }

    public void LoadPlayerPrefs()
    {
        coins = PlayerPrefs.GetInt("totalEnergizers");
        Mision1TotalDistance = PlayerPrefs.GetFloat("Mision1TotalDistance");
        Mision1Distance = PlayerPrefs.GetFloat("Mision1Distance");
    }

    public void SaveGame()
    {
        if (PlayerPrefs.GetString("UserID") == string.Empty)
            return;
        // The invariant culture keeps a dot as the decimal mark, so 12, 3.5 and 1.25 are always
        // written as "12;3.5;1.25" whatever the device's locale.
        string datos = string.Join(";", coins.ToString(CultureInfo.InvariantCulture),
            Mision1TotalDistance.ToString(CultureInfo.InvariantCulture), Mision1Distance.ToString(CultureInfo.InvariantCulture));
        string ruta = GetRutaPartida();
        // Creates the SavedGames folder when it is missing, because WriteAllBytes would fail
        // without it.
        Directory.CreateDirectory(Path.GetDirectoryName(ruta));
        File.WriteAllBytes(ruta, ByteArrayToString.GetBytes(datos));
    }

    public void LoadGame()
    {
        if (PlayerPrefs.GetString("UserID") == string.Empty || !File.Exists(GetRutaPartida()))
            return;
        // Expects exactly the order SaveGame writes; a file with fewer than three fields throws
        // when it is indexed.
        string[] datos = ByteArrayToString.GetString(File.ReadAllBytes(GetRutaPartida())).Split(';');
        coins = int.Parse(datos[0], CultureInfo.InvariantCulture);
        Mision1TotalDistance = float.Parse(datos[1], CultureInfo.InvariantCulture);
        Mision1Distance = float.Parse(datos[2], CultureInfo.InvariantCulture);
        PlayerPrefs.SetInt("totalEnergizers", coins);
        PlayerPrefs.SetFloat("Mision1TotalDistance", Mision1TotalDistance);
        PlayerPrefs.SetFloat("Mision1Distance", Mision1Distance);
        // Flushes the prefs so that later LoadPlayerPrefs calls and restarts see the loaded
        // values.
        PlayerPrefs.Save();
    }
}
