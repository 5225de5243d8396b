/*
 * Reads and writes whole text files and keeps level progress in PlayerPrefs, moving it between the
 * "level" key and Settings.levelsPass.
 */
using UnityEngine;
using System.IO;
[System.Serializable]
public class Save : MonoBehaviour {
    [System.NonSerialized]
    public static string settingPath = Application.dataPath + "/setting.txt";
    public static void SaveTextFile(string fileName, string fileContent) {
        StreamWriter sr = new StreamWriter(fileName);
        sr.Write(fileContent);
        sr.Close();
    }
    
    /// <summary>
    /// Joins lines with a newline between them but none after the last; on any exception it prints
    /// an error and returns whatever was read so far, which is empty if the file could not be
    /// opened.
    /// </summary>
    public static string LoadTextFile(string fileName) {
        string retSting = string.Empty;
        string temp = "-";
        try {
            StreamReader sr = new StreamReader(fileName);
            temp = sr.ReadLine();
            while (temp != null) {
                retSting += temp;
                temp = sr.ReadLine();
                if(temp != null) retSting += "\n";
            }
            sr.Close();
            print("Loaded " + fileName);
        }
        catch (System.Exception) {
            print("Error: " + fileName);
        }
        return retSting;
    }
    public static void LoadGame() {
        Settings.levelsPass = PlayerPrefs.GetInt("level");
        // A missing key reads back as 0, so progress never drops below level 1.
        if(Settings.levelsPass < 1) Settings.levelsPass = 1;
    }
    public static void SaveGame() {
        // Stored under "level"; LoadGame reads this key back.
        PlayerPrefs.SetInt("level", Settings.levelsPass);
    }

}
