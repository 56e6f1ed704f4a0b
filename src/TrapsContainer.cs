/*
 * Runs trap and item spawning during a round. While isTrapEmitterEnabled is set, Update counts
 * down two timers. The item timer spawns an apple and plays a click sound. The trap timer checks
 * the stage's trap limit from LvToMaxTraps, and if there is room, CreateNewTrap picks a random
 * type, enforces per-type caps, finds a free door and registers the new trap. InitializeForNewGame
 * resets the list and timers, StartEmitter switches spawning on or off, and ClearTrapInstances
 * destroys the objects under each instance base.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapsContainer : MonoBehaviour
{
    /// <summary>
    /// The traps counted toward the limits. RegisterTrap adds to it; UnregisterTrap,
    /// InitializeForNewGame and the null sweep in RestartEmitting remove from it.
    /// </summary>
    private List<TrapBase> activeTraps = new List<TrapBase>();

    /// <summary>
    /// Starts at 0, so the first enabled frame already checks for a new trap, while the first item
    /// waits a full ItemSpawnIntervalInS.
    /// </summary>
    private float remainedTimeToCheckNewTrap;
    private float remainedTimeToCheckNewItem = SharedConstants.ItemSpawnIntervalInS;

    public GameObject TrapTemplate;
    public GameObject GoatDustEmitting;
    public GameObject HitEffectBase;

    public GameObject TemplateTrapFire;
    public GameObject TemplateTrapIce;
    public GameObject TemplateTrapLion;
    public GameObject TemplateTrapGoat;
    public GameObject TemplateDustParticle;
    public GameObject TemplateTrapArrow;
    public GameObject TemplateTrapRat;
    public GameObject TemplateTrapRabbit;
    public GameObject TemplateTrapSkeleton;

    public GameObject TemplateTrapItemGem;
    public GameObject TemplateTrapItemRedApple;
    public GameObject TemplateTrapItemGreenApple;
    public GameObject TemplateTrapItemYellowApple;

    public GameObject TemplateEffectHit;
    public GameObject TemplateEffectDamageCount;

    /// <summary>
    /// Parent objects indexed by the integer value of TrapType, so the list order must match the
    /// order of the enum.
    /// </summary>
    public List<GameObject> TrapInstanceBases;
    [HideInInspector]
    public bool isTrapEmitterEnabled = false;

    void Awake()
    {
        // GetComponentsInChildren includes the template's own transform, which is why the root is
        // skipped below. By default it returns only active objects, and those are the ones
        // switched off here.
        Transform[] childs = TrapTemplate.GetComponentsInChildren<Transform>();
        if (childs != null)
        {
            foreach (Transform child in childs)
            {
                if (child.gameObject != TrapTemplate)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the parent for the types listed below; any other type gets null instead of an index
    /// into the list.
    /// </summary>
    public GameObject GetTrapInstanceBase(TrapType type)
    {
        switch (type)
        {
            case TrapType.Arrow:
            case TrapType.Fire:
            case TrapType.Goat:
            case TrapType.Ice:
            case TrapType.Lion:
            case TrapType.Rabbit:
            case TrapType.Rat:
            case TrapType.Skeleton:
            case TrapType.ItemGem:
            case TrapType.ItemRedApple:
            case TrapType.ItemGreenApple:
            case TrapType.ItemYellowApple:
            case TrapType.EffectHit:
            case TrapType.EffectDamageCount:
                return this.TrapInstanceBases[(int)type];
        }

        return null;
    }

    /// <summary>
    /// Appends the active lions to output without clearing the list first.
    /// </summary>
    public void GetLions(List<TrapLion> output)
    {
        foreach (var trap in activeTraps)
        {
            TrapLion lion = trap as TrapLion;
            if (lion != null)
            {
                output.Add(lion);
            }
        }
    }

    public void InitializeForNewGame()
    {
        activeTraps.Clear();
        remainedTimeToCheckNewTrap = 0;
        remainedTimeToCheckNewItem = SharedConstants.ItemSpawnIntervalInS;
    }

    void Update()
    {
        // Both timers run only while the emitter is enabled, so turning it off freezes spawning in
        // place.
        if (!isTrapEmitterEnabled)
        {
            return;
        } 

        int currentStageLevel = GameInstance.Instance.uiManager.InPlayController.playerController.stageLevel;

        this.remainedTimeToCheckNewItem -= Time.deltaTime;
        if (this.remainedTimeToCheckNewItem < 0)
        {
            // CreateItem resets the item timer, so each expiry spawns exactly one item.
            CreateItem();
        }

        remainedTimeToCheckNewTrap -= Time.deltaTime;
        if (remainedTimeToCheckNewTrap > 0)
        {
            return;
        }
        // The timer restarts even when the limit blocks a new trap, so the next attempt waits a
        // whole interval.
        remainedTimeToCheckNewTrap = SharedConstants.TrapSpawnIntervalInS;

        var maxTrapSpec = GameInstance.Instance.LvToMaxTraps.FindSpec(currentStageLevel);
        // Example: with a limit of 5 and 5 registered traps, nothing is created until one of them
        // unregisters.
        if (this.GetCurrentTrapCount() < maxTrapSpec.MaxTrapCount)
        {
            CreateNewTrap(currentStageLevel, maxTrapSpec);
        }
    }

    /// <summary>
    /// Unity's == null is true for destroyed objects, so traps destroyed elsewhere drop out of
    /// activeTraps and the count is correct again.
    /// </summary>
    public void RestartEmitting()
    {
        // 파괴됐어야 할 트랩들이 invoke에 의해 destroyed 됐을 수 있다.
        // 다시 체크
        activeTraps.RemoveAll(x => x == null);

        // Spawning resumes only after the sweep, so the next Update compares the limit against
        // live traps only.
        StartEmitter(true);
    }

    public int GetCurrentTrapCount()
    {
        return activeTraps.Count;
    }

    public void RegisterTrap(TrapBase trap)
    {
        // A null trap is ignored, so a failed creation is never counted.
        if (trap != null)
        {
            activeTraps.Add(trap);
        }
    }

    public void UnregisterTrap(TrapBase trap)
    {
        activeTraps.Remove(trap);
    }

    private void CreateItem()
    {
        this.remainedTimeToCheckNewItem = SharedConstants.ItemSpawnIntervalInS;

        // Splits the draw into three bands: above 80 gives a yellow apple, 51 to 80 a green one,
        // and anything lower a red one. For example, 90 gives yellow, 60 green and 30 red.
        int percent = GameInstance.Instance.GetRandom(100);
        if (percent > 80)
        {
            TrapItemYellowApple.Create();
        }
        else if (percent > 50)
        {
            TrapItemGreenApple.Create();
        }
        else
        {
            TrapItemRedApple.Create();
        }

        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.UiClickSound3);
    }

    public int GetCountOfTrap(TrapType type)
    {
        int count = 0;
        for (int i = 0; i < this.activeTraps.Count; i++)
        {
            if (this.activeTraps[i].TrapType == type)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Types not listed here, such as items and effects, get -1.
    /// </summary>
    private int GetMaxCountOfEachTrap(TrapType type)
    {
        switch (type)
        {
            case TrapType.Arrow: return 3;
            case TrapType.Fire: return 2;
            case TrapType.Ice: return 2;
            case TrapType.Goat: return 1;
            case TrapType.Lion: return 2;
            case TrapType.Rabbit: return 2;
            case TrapType.Rat: return 3;
            case TrapType.Skeleton: return 3;
        }

        return -1;
    }

    public bool CheckCanICreateMoreTrap(TrapType type)
    {
        int maxCount = GetMaxCountOfEachTrap(type);
        int curCount = this.GetCountOfTrap(type);

        // With a cap of -1 this is never true, so only the eight listed trap types can be created.
        // For example, two Fire traps against a cap of 2 block a third.
        return curCount < maxCount;
    }

    /// <summary>
    /// Tries up to 100 random picks and stops at the first trap created. If every pick is capped or
    /// finds no free door, no trap is added in this interval.
    /// </summary>
    private void CreateNewTrap(int stageLevel, LvToMaxTrapSpec trapSpec)
    {
        for (int tryCount = 0; tryCount < 100; tryCount++)
        {
            TrapType selectedType = trapSpec.SelectRandomTrap();
            if (!this.CheckCanICreateMoreTrap(selectedType))
            {
                continue;
            }

            var doors = GameInstance.Instance.uiManager.InPlayController.DoorGroup;

            TrapBase createdTrap = null;

            switch (selectedType)
            {
                case TrapType.Fire:
                    {
                        // Fire, Ice, Goat and Arrow need a free pair of doors and start from the
                        // pair's source door; Lion, Rabbit and Rat need only a single free door.
                        var door = doors.FindUnoccupiedRandomDoorPair();
                        if (door != null)
                        {
                            createdTrap = TrapFire.Create(door.srcDoor.PosType);
                        }
                    }
                    break;

                case TrapType.Ice:
                    {
                        var door = doors.FindUnoccupiedRandomDoorPair();
                        if (door != null)
                        {
                            createdTrap = TrapIce.Create(door.srcDoor.PosType);
                        }
                    }
                    break;

                case TrapType.Goat:
                    {
                        var door = doors.FindUnoccupiedRandomDoorPair();
                        if (door != null)
                        {
                            createdTrap = TrapGoat.Create(door.srcDoor.PosType);
                        }
                    }
                    break;

                case TrapType.Arrow:
                    {
                        var door = doors.FindUnoccupiedRandomDoorPair();
                        if (door != null)
                        {
                            createdTrap = TrapArrow.Create(door.srcDoor.PosType);
                        }
                    }
                    break;

                case TrapType.Lion:
                    {
                        var door = doors.FindUnoccupiedRandomDoor();
                        if (door != null)
                        {
                            createdTrap = TrapLion.Create(door.PosType);
                        }
                    }
                    break;

                case TrapType.Rabbit:
                    {
                        var door = doors.FindUnoccupiedRandomDoor();
                        if (door != null)
                        {
                            createdTrap = TrapRabbit.Create(door.PosType);
                        }
                    }
                    break;

                case TrapType.Rat:
                    {
                        var door = doors.FindUnoccupiedRandomDoor();
                        if (door != null)
                        {
                            createdTrap = TrapRat.Create(door.PosType);
                        }
                    }
                    break;

                case TrapType.Skeleton:
                    {
                        // The skeleton is created without looking up a door.
                        createdTrap = TrapSkeleton.Create();
                    }
                    break;
            }

            if (createdTrap != null)
            {
                RegisterTrap(createdTrap);

                break;
            }
        }
    }

    public void StartEmitter(bool isEnabled)
    {
        this.isTrapEmitterEnabled = isEnabled;
    }

    /// <summary>
    /// Destroys every object under each instance base and under the goat dust parent. Destroyed
    /// entries stay in activeTraps until RestartEmitting sweeps them out.
    /// </summary>
    public void ClearTrapInstances()
    {
        for (int i = 0; i < this.TrapInstanceBases.Count; i++)
        {
            DestroyUnder(TrapInstanceBases[i]);
        }

        DestroyUnder(GoatDustEmitting);
    }

    /// <summary>
    /// Each TrapBase gets IAmBeingDestroyed before Destroy is called, and the root obj itself is
    /// skipped. Unity carries out Destroy at the end of the frame.
    /// </summary>
    private void DestroyUnder(GameObject obj)
    {
        Transform[] childs = obj.GetComponentsInChildren<Transform>();
        if (childs != null)
        {
            foreach (Transform child in childs)
            {
                if (child.gameObject != obj)
                {
                    TrapBase trap = child.gameObject.GetComponent<TrapBase>();
                    if (trap != null)
                    {
                        trap.IAmBeingDestroyed();
                    }

                    Destroy(child.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Returns the stage's trap limit from the same spec lookup that Update uses.
    /// </summary>
    public int CalculateMaxTrapCount(int stageLv)
    {
        var trapSpec = GameInstance.Instance.LvToMaxTraps.FindSpec(stageLv);

        return trapSpec.MaxTrapCount;
    }
}
