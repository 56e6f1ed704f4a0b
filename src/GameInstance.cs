/*
 * Keeps the single GameInstance in the static Instance, which Awake sets along with an Account
 * loaded from its file. Other scripts reach the UI, global objects, account and one shared
 * System.Random through it.
 */
using UnityEngine;

public class GameInstance : MonoBehaviour
{
    public static GameInstance Instance;

    public UiManager uiManager;
    public GlobalObjects GlobalObjects;
    public Account Account;
    public LvToMaxTraps LvToMaxTraps = new LvToMaxTraps();

    private System.Random random = new System.Random();

    void Awake()
    {
        Instance = this;

        Account = new Account();
        Account.LoadFromFile();
    }

    // 0 .. int.MaxValue - 1, never negative
    public int GetRandomInt()
    {
        return random.Next();
    }

    // 0 .. n - 1
    public int GetRandom(int n)
    {
        return random.Next(n);
    }
}
