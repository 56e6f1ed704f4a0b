/*
 * Keeps the player's timed statuses on a stack and derives movement, scale and guard state from
 * them each frame. Update advances every status, returns those past their duration to a shared
 * pool, and rebuilds the stack in its old order. PushStatus adds a pooled status or extends a
 * running guard. PlayerStatusBase supplies the timing and the per-type effects that subclasses
 * override, and recycles status objects by type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayerStatusController : MonoBehaviour
{
    public Image GuardImage;
    [HideInInspector] public float GuardModeRemainedInS = 0.0f;

    /// <summary>
    /// The bottom entry is Normal, pushed in Awake and by ResetAllStatus, and it has no finite
    /// duration.
    /// </summary>
    private Stack<PlayerStatusBase> StatusStack = new Stack<PlayerStatusBase>();
    /// <summary>
    /// Scratch stack that holds surviving statuses only during Update and is empty between frames.
    /// </summary>
    private Stack<PlayerStatusBase> backupStack = new Stack<PlayerStatusBase>();

    private bool flagCanMove = true;
    private float flagScale = 1.0f;

    public bool CanMove
    {
        get
        {
            return flagCanMove;
        }
    }

    public bool IsGuard
    {
        get {
            return HasStatus(PlayerStatus.Guard);
        }
    }

    public float PlayerScale
    {
        get
        {
            return flagScale;
        }
    }
    
    public bool IsDead
    {
        get
        {
            return HasStatus(PlayerStatus.Dead);
        }
    }

    void Awake()
    {
        StatusStack.Push(PlayerStatusBase.CreateStatusObject(PlayerStatus.Normal));
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        // Flags are reset first and rebuilt only from statuses that survive this frame, so an
        // expired Iced frees movement on the frame it ends.
        Stack<PlayerStatusBase> saved = StatusStack;

        // rebuild
        InitializeFlag();

        // ToArray lists the top first. Survivors are pushed onto backupStack, which reverses them,
        // and pushing backupStack's ToArray back restores the order, so Normal, Guard, Damaged
        // (top) comes back as Normal, Guard, Damaged.
        foreach (PlayerStatusBase st in saved.ToArray())
        {
            if (st.Update(deltaTime))
            {
                // status is changed on update
                if (st.CanMove() == false)
                {
                    flagCanMove = false;
                }

                if(st.IsGuardMode())
                {
                    GuardModeRemainedInS = st.GetRemainedTimeInS();
                }

                // Scale is the smallest that any surviving status asks for: 1 normally, 0.6 while
                // Mini lasts.
                if (st.CharacterScale() < flagScale)
                {
                    flagScale = st.CharacterScale();
                }

                backupStack.Push(st);
            }
            else
            {
                // Expired statuses return to the pool for reuse by CreateStatusObject.
                PlayerStatusBase.DeleteStatusObject(st);
            }
        }

        // rebuild stack
        StatusStack.Clear();
        foreach (PlayerStatusBase st in backupStack.ToArray())
        {
            StatusStack.Push(st);
        }
        backupStack.Clear();

        // Guard UI
        CommonProcedure.SetActive(GuardImage.gameObject, IsGuard);
    }

    public bool HasStatus(PlayerStatus checking)
    {
        foreach (PlayerStatusBase st in StatusStack)
        {
            if (st.CurrentStatus == checking)
            {
                return true;
            }
        }
        return false;
    }

    public PlayerStatus GetTopStatus()
    {
        // Peek throws on an empty stack; the Normal entry from Awake or ResetAllStatus keeps it
        // filled.
        return StatusStack.Peek().CurrentStatus;
    }

    public Stack<PlayerStatusBase> Debug_GetStatusStack()
    {
        return StatusStack;
    }

    public void PushStatus(PlayerStatus newStatus)
    {
        // Only one Guard lives on the stack. A second pickup adds 5 s to the running one, so a
        // pickup at 3 s elapsed leaves 7 s.
        if (newStatus == PlayerStatus.Guard && IsGuard)
        {
            // Extend Time
            foreach (PlayerStatusBase st in StatusStack)
            {
                if (st.CurrentStatus == PlayerStatus.Guard)
                {
                    PlayerStatusGuard guard = st as PlayerStatusGuard;
                    guard.ExtendGuardMode();
                }
            }
        }
        else
        {
            PlayerStatusBase newObject = PlayerStatusBase.CreateStatusObject(newStatus);
            StatusStack.Push(newObject);
        }
    }

    /// <summary>
    /// Every status, including Dead, is returned to the pool and replaced by a single Normal, with
    /// flags back at movement allowed and scale 1.
    /// </summary>
    public void ResetAllStatus()
    {
        InitializeFlag();

        // delete
        foreach (PlayerStatusBase st in StatusStack.ToArray())
        {
            PlayerStatusBase.DeleteStatusObject(st);
        }
        StatusStack.Clear();

        // add normal status
        StatusStack.Push(PlayerStatusBase.CreateStatusObject(PlayerStatus.Normal));
    }

    void InitializeFlag()
    {
        flagCanMove = true;
        flagScale = 1.0f;
        GuardModeRemainedInS = 0.0f;
    }
} // public class PlayerStatusController : MonoBehaviour


/// <summary>
/// Values 0 to Dead are contiguous; CreateStatusObject builds one pool queue per value by counting
/// up to Dead.
/// </summary>
public enum PlayerStatus : int
{
    Normal = 0, // don't add. application's start status
    PickUpItem = 1, // don't add. no one can change it except PlayerController
    OnFire = 2, // can add after being burnt. not yet extended.
    Guard = 3, // can add by pickup guard
    Iced = 4, // can add after being iced
    Damaged = 5, // cannot delete on completion
    Mini = 6,
    Invalid = 7, // no use
    Dead = 8,
}

public abstract class PlayerStatusBase
{
    public float statusElapsedInS = 0.0f;
    /// <summary>
    /// Pool of reusable status objects with one queue per status, keyed by the object's
    /// CurrentStatus; it is built on the first CreateStatusObject call.
    /// </summary>
    private static Dictionary<PlayerStatus, Queue<PlayerStatusBase>> CachedObject = null;
    

    protected PlayerStatusBase()
    {
        
    }

    public abstract PlayerStatus CurrentStatus { get; }
    public virtual bool CanMove() { return true; }
    public virtual bool IsGuardMode() { return false; }
    public virtual float CharacterScale() { return 1.0f; }
    public virtual float GetDuration() { return float.MaxValue; }
    public virtual void Initialize()
    {
        statusElapsedInS = 0.0f;
    }

    /// <summary>
    /// Returns false once elapsed time exceeds the duration, after calling OnTimeOut. Otherwise
    /// UpdateChild decides, true by default, and true keeps the status.
    /// </summary>
    public bool Update(float elapsedInS)
    {
        statusElapsedInS += elapsedInS;
        if (statusElapsedInS > GetDuration()) {
            OnTimeOut();
            return false;
         }
        return UpdateChild(elapsedInS);
    }

    public virtual bool UpdateChild(float elapsedInS)
    {
        return true;
    }

    /// <summary>
    /// Remaining seconds; for example, duration 5 and 1.5 s elapsed give 3.5.
    /// </summary>
    public float GetRemainedTimeInS()
    {
        return GetDuration() - statusElapsedInS;
    }

    public virtual void OnTimeOut()
    {
        
    }

    public static PlayerStatusBase CreateStatusObject(PlayerStatus status)
    {
        // create cached object queue lazily
        if (CachedObject == null)
        {
            CachedObject = new Dictionary<PlayerStatus, Queue<PlayerStatusBase>>();
            for (int i = 0; i <= (int)PlayerStatus.Dead; i++)
             {
                CachedObject[(PlayerStatus)i] = new Queue<PlayerStatusBase>();
             }
        }

        // A queued object is reused when one is available, otherwise a new one of the matching
        // type is made; either way, Initialize resets its timer before use.
        Queue<PlayerStatusBase> q = CachedObject[status];
        PlayerStatusBase t = null;
        if (q.Count == 0)
        {
            switch (status)
            {
                case PlayerStatus.Normal:
                    t = new PlayerStatusNormal();
                    break;

                case PlayerStatus.PickUpItem:
                    t = new PlayerStatusPickUpItem();
                    break;

                case PlayerStatus.OnFire:
                    t = new PlayerStatusOnFire();
                    break;

                case PlayerStatus.Guard:
                    t = new PlayerStatusGuard();
                    break;

                case PlayerStatus.Iced:
                    t = new PlayerStatusIced();
                    break;

                case PlayerStatus.Damaged:
                    t = new PlayerStatusDamaged();
                    break;

                case PlayerStatus.Mini:
                    t = new PlayerStatusMini();
                    break;

                case PlayerStatus.Invalid:
                    t = new PlayerStatusNormal();
                    break;

                case PlayerStatus.Dead:
                    t = new PlayerStatusDead();
                    break;

                default:
                    Debug.LogError("Wrong Status : " + status.ToString());
                    break;
            }
        }
        else
        {
            t = q.Dequeue();
        }
        t.Initialize();
        return t;
    }

    public static void DeleteStatusObject(PlayerStatusBase obj)
    {
        if (obj == null)
        {
            return;
        }

        // The queue is chosen by the object's own CurrentStatus, so the object returns to its
        // type's pool.
        Queue<PlayerStatusBase> q = CachedObject[obj.CurrentStatus];
        q.Enqueue(obj);
    }
} // public abstract class PlayerStatusBase
