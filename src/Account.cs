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
        if (gemCount < 0)
        {
            gemCount = 0;
        }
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
        try
        {
            Directory.CreateDirectory(Application.persistentDataPath);

            string[] lines = new string[]
            {
                skullCount.ToString(CultureInfo.InvariantCulture),
                gemCount.ToString(CultureInfo.InvariantCulture),
                bestRecord.ToString("R", CultureInfo.InvariantCulture),
            };
            File.WriteAllLines(GetFilePath(), lines);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Account: cannot save: " + e.Message);
        }
    }

    // A missing or unreadable file gives a fresh account.
    public void LoadFromFile()
    {
        InitializeForTest();

        try
        {
            string path = GetFilePath();
            if (!File.Exists(path))
            {
                return;
            }

            string[] lines = File.ReadAllLines(path);
            int skull;
            int gem;
            double best;
            if (lines.Length >= 3
                && int.TryParse(lines[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out skull)
                && int.TryParse(lines[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out gem)
                && double.TryParse(lines[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out best)
                && skull >= 0 && gem >= 0 && best >= 0.0 && !double.IsInfinity(best))
            {
                skullCount = skull;
                gemCount = gem;
                bestRecord = best;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Account: cannot load: " + e.Message);
            InitializeForTest();
        }
    }
}
