using System.Globalization;
using System.IO;
using UnityEngine;

// The player's account: skulls, gems and the best record (play time in seconds).
// Kept in one small text file under Application.persistentDataPath:
// skull count, gem count and best record, one a line, in the invariant culture.
public class Account
{
    public const string FileName = "account.txt";

    private int skullCount = 0;
    private int gemCount = 0;
    private double bestRecord = 0.0;

    public static string GetFilePath()
    {
        return Path.Combine(Application.persistentDataPath, FileName);
    }

    public int GetSkullCount()
    {
        return skullCount;
    }

    public int GetGemCount()
    {
        return gemCount;
    }

    public double GetBestRecord()
    {
        return bestRecord;
    }

    public void IncreaseSkullCount(int n)
    {
        skullCount += n;
    }

    // n may be negative (gems spent)
    public void IncreaseGem(int n)
    {
        gemCount += n;
    }

    // A longer time than the best becomes the best record.
    public bool CanOverwriteBestRecord(double time)
    {
        if (time > bestRecord)
        {
            bestRecord = time;
            return true;
        }

        return false;
    }

    // A fresh account: this same object is reset, since others hold delegates bound to it.
    public void InitializeForTest()
    {
        skullCount = 0;
        gemCount = 0;
        bestRecord = 0.0;
    }

    public void SaveToFile()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(GetFilePath(), new string[]
        {
            skullCount.ToString(CultureInfo.InvariantCulture),
            gemCount.ToString(CultureInfo.InvariantCulture),
            bestRecord.ToString("R", CultureInfo.InvariantCulture),
        });
    }

    // No file yet gives a fresh account.
    public void LoadFromFile()
    {
        InitializeForTest();
        if (!File.Exists(GetFilePath()))
        {
            return;
        }

        string[] lines = File.ReadAllLines(GetFilePath());
        skullCount = int.Parse(lines[0], CultureInfo.InvariantCulture);
        gemCount = int.Parse(lines[1], CultureInfo.InvariantCulture);
        bestRecord = double.Parse(lines[2], CultureInfo.InvariantCulture);
    }
}
