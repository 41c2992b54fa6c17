/*
 * Holds the game's persistent settings and progress in a single MonoBehaviour reachable through a
 * static Instance, backed by PlayerPrefs. Awake loads three save slots, the enemy and zone unlock
 * tables and the control settings, then derives a screen scale factor. Slot and unlock data are
 * keyed by a prefix plus an index, and each setter writes the in-memory copy before the matching
 * PlayerPrefs key. The current slot index is shared state that getCurrSaveSlot,
 * userBeginGameInNewSlot and enemieKilled all read, so setCurrSlotInd or userBeginGameInNewSlot
 * must run before those.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; a later instance returns early and leaves this
    /// pointing at the first one.
    /// </summary>
    public static GameSettings Instance;

    /// <summary>
    /// Static amounts, so they can be read without an instance and are shared by every GameSettings
    /// object.
    /// </summary>
    public static int addLives1 = 5;
    public static int addLives2 = 25;

    public static int addCoins1 = 50;
    public static int addCoins2 = 500;
    public static int addCoins3 = 3000;

    public static int addHints1 = 2;
    public static int addHints2 = 6;

    public static int addArrow1 = 3;
    public static int addArrow2 = 20;
    public static int addArrow3 = 500;

    public enum GameStateDifficulty
    {
        sandbox,
        easy,
        middle,
        hard,
        veryhard
    };

    /// <summary>
    /// The last member, comingSoon, is the entry that initUnlockEnemiesZones marks with state 2
    /// instead of reading it from PlayerPrefs.
    /// </summary>
    public enum GameStateEnemieType
    {
        dementor,
        venom,
        shiva,
        dementorVenom,
        venomShiva,
        dementorShiva,
        comingSoon
    };

    public enum GameStateIsEmpty
    {
        empty,
        notEmpty
    };

    public enum GameStateZoneInd
    {
        zone1,       
        comingSoon
    };

    /// <summary>
    /// Index into saveSlots, valid from 0 to 2; nothing here checks the range.
    /// </summary>
    private int currSlot = 0;

    SaveSlotState[] saveSlots;

    /// <summary>
    /// Each prefix gets the slot index appended, so slot 2's progress is stored under
    /// "SlotStateprogress2".
    /// </summary>
    string isEmptyKey = "SlotStateisEmpty";
    string zoneIndKey = "SlotStatezoneInd";
    string enemieTypeKey = "SlotStateenemie";
    string difficultyKey = "SlotStatedifficulty";
    string enemieKillCountKey = "SlotStateenemieKillCount";
    string progressKey = "SlotStateprogress";

    /// <summary>
    /// Parallel to GameStateEnemieType by index: both have seven entries, so (int)enemieType
    /// selects the matching display name.
    /// </summary>
    public string[] namesOfEnemieType = {"Dementor","Venom","Slasher","Dementor + Venom","Venom + Slasher","Dementor + Slasher","Coming Soon"};

    /// <summary>
    /// Also seven entries in the same order as GameStateEnemieType, one per enemy type.
    /// </summary>
    public int[] enemiesNameIndexInTextData = {49, 50, 51, 52, 53, 54, 48};

    private bool isInitSlots = false;

    float sensitivityControl = 1f;
    string sensitivityControlKey = "sensitivityControlKey";

    float alphaHud = 1f;
    string alphaHudKey = "alphaHudKey";

    public Vector3 stickPos = new Vector3(0,0,0);
    string wasSaveStickPosKey = "wasSaveStickPosKey";
    /// <summary>
    /// 0 means no stick position has been stored yet and 1 means one has; isStickPos flips it from
    /// 0 to 1.
    /// </summary>
    private int wasSaveStickPos=0;
    string stickPosXKey = "stickPosXKey";
    string stickPosYKey = "stickPosYKey";

    //======================================================================

    public float screenK = 1;

    /// <summary>
    /// Only one entry, so getSceneName accepts zone index 0 and an index of 1 or more throws
    /// IndexOutOfRangeException.
    /// </summary>
    string[] zoneSceneNames = {"scene1"};

    // unlocks

    private int[] unlockEnemiesState;
    private bool isInitUnlockZonesEnemies = false;
    string unlockEnemiesStateKey = "SlotStatunlockEnemiesState";

    private int[] unlockZonesState;
    string unlockZonesStateKey = "SlotStatunlockZonesState";

    //=============================================
    public void setSensitivityControl(float sens)
    {
        sensitivityControl = sens;
    }

    public float getSensitivityControl()
    {
        return sensitivityControl;
    }

    public void setAlphaHud(float hud)
    {
        alphaHud = hud;
    }

    public float getAlphaHud()
    {
        return alphaHud;
    }

    public bool isStickPos()
    {
        // Only the first call while the flag is 0 returns false. That call also sets the flag, so
        // every later call returns true, and setGameControlToPlayerPrefs stores the 1.
        if (wasSaveStickPos == 0)
        {
            wasSaveStickPos = 1;
            return false;
        }
        else
        {
            return true;
        }
    }

    public void setStickPos(Vector3 newPos)
    {
        stickPos = newPos;
    }

    public void setGameControlToPlayerPrefs()
    {
        PlayerPrefs.SetFloat(sensitivityControlKey, sensitivityControl);
        PlayerPrefs.SetFloat(alphaHudKey, alphaHud);
        // The flag is saved with the position so that initControl restores stickPos only when it
        // is 1.
        PlayerPrefs.SetInt(wasSaveStickPosKey, wasSaveStickPos);
        PlayerPrefs.SetFloat(stickPosXKey, stickPos.x);
        PlayerPrefs.SetFloat(stickPosYKey, stickPos.y);
        PlayerPrefs.Save();
    }

    public Vector3 getStickPos()
    {
        return stickPos;
    }

    void initControl()
    {
        if (PlayerPrefs.HasKey(sensitivityControlKey))
        {
            sensitivityControl = PlayerPrefs.GetFloat(sensitivityControlKey); 
        }

        if (PlayerPrefs.HasKey(alphaHudKey))
        {
            alphaHud = PlayerPrefs.GetFloat(alphaHudKey);
        }

        // Keys that are missing leave the field defaults of 1, 1 and 0 in place.
        if (PlayerPrefs.HasKey(wasSaveStickPosKey))
        {
            wasSaveStickPos = PlayerPrefs.GetInt(wasSaveStickPosKey);
        }

        if (wasSaveStickPos == 1)
        {
            float posX = 0;
            float posY = 0;

            // Each axis falls back to 0 on its own if its key is missing; z is always 0 because
            // only x and y are stored.
            if (PlayerPrefs.HasKey(stickPosXKey))
            {
                posX = PlayerPrefs.GetFloat(stickPosXKey);
            }

            if (PlayerPrefs.HasKey(stickPosYKey))
            {
                posY = PlayerPrefs.GetFloat(stickPosYKey);
            }

            stickPos = new Vector3(posX,posY,0);
        }
    }
    //=============================================

    public string getSceneName(int zoneInd)
    {
        return zoneSceneNames[zoneInd];
    }

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            return;
        }

        // Slots, unlocks and controls are loaded here, before screenK is computed.
        initSlots();
        initUnlockEnemiesZones();
        initControl();


        // Compares a 1024x576 reference size with the screen on both axes and keeps the larger
        // ratio. At 2048x1536, k1 is 0.5 and k2 is 0.375, so screenK becomes 0.5. At 1920x1080
        // both are about 0.533.
        float k1 = 1024 * 1.0f / Screen.width;
        float k2 = 576 * 1.0f / Screen.height;

        if (k1 > k2)
        {
            screenK = k1;
        }
        else
        {
            screenK = k2;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void initSlots()
    {
        // Always three slots. A key that is absent leaves the value set by the SaveSlotState
        // constructor for that field.
        saveSlots = new SaveSlotState[3];
        for (int i = 0; i < 3; i++)
        {
            saveSlots[i] = new SaveSlotState();

            string key1 = isEmptyKey + i.ToString();
            if (PlayerPrefs.HasKey(key1))
            {
                saveSlots[i].isEmpty = PlayerPrefs.GetInt(key1);
            }

            string key2 = zoneIndKey + i.ToString();
            if (PlayerPrefs.HasKey(key2))
            {
                saveSlots[i].zoneInd = PlayerPrefs.GetInt(key2);
            }

            string key3 = enemieTypeKey + i.ToString();
            if (PlayerPrefs.HasKey(key3))
            {
                saveSlots[i].enemieType = PlayerPrefs.GetInt(key3);
            }

            string key4 = difficultyKey + i.ToString();
            if (PlayerPrefs.HasKey(key4))
            {
                saveSlots[i].difficulty = PlayerPrefs.GetInt(key4);
            }

            string key5 = enemieKillCountKey + i.ToString();
            if (PlayerPrefs.HasKey(key5))
            {
                saveSlots[i].enemieKillCount = PlayerPrefs.GetInt(key5);
            }

            string key6 = progressKey + i.ToString();
            if (PlayerPrefs.HasKey(key6))
            {
                saveSlots[i].progress = PlayerPrefs.GetInt(key6);
            }
        }

        // Lets getSaveSlot know the array exists; getCurrSaveSlot does not check this flag and
        // relies on Awake having run.
        isInitSlots = true;
    }

    public SaveSlotState getSaveSlot(int slotInd)
    {
        if (!isInitSlots)
        {
            initSlots();
        }
        return saveSlots[slotInd];
    }

    public SaveSlotState getCurrSaveSlot()
    {
        return saveSlots[currSlot];
    }

    public void setCurrSlotInd(int slotInd)
    {
        currSlot = slotInd;
        Debug.Log("GameSettings->setCurrSlotInd " + currSlot);
    }

    public void userBeginGameInNewSlot(int slotInd, SaveSlotState slotState)
    {
        currSlot = slotInd;
        // The slot keeps the caller's object, not a copy, so later changes through that reference
        // also change the stored slot.
        saveSlots[currSlot] = slotState;
        Debug.Log("GameSettings->userBeginGameInNewSlot " + currSlot);
        // All six fields are written under this slot's suffix, then Save flushes them to disk at
        // the end.
        string key1 = isEmptyKey + currSlot.ToString();
        PlayerPrefs.SetInt(key1, saveSlots[currSlot].isEmpty);

        string key2 = zoneIndKey + currSlot.ToString();
        PlayerPrefs.SetInt(key2, saveSlots[currSlot].zoneInd);

        string key3 = enemieTypeKey + currSlot.ToString();
        PlayerPrefs.SetInt(key3, saveSlots[currSlot].enemieType);

        string key4 = difficultyKey + currSlot.ToString();
        PlayerPrefs.SetInt(key4, saveSlots[currSlot].difficulty);

        string key5 = enemieKillCountKey + currSlot.ToString();
        PlayerPrefs.SetInt(key5, saveSlots[currSlot].enemieKillCount);

        string key6 = progressKey + currSlot.ToString();
        PlayerPrefs.SetInt(key6, saveSlots[currSlot].progress);

        Debug.Log(saveSlots[currSlot].isEmpty.ToString());
        Debug.Log(saveSlots[currSlot].zoneInd.ToString());
        Debug.Log(saveSlots[currSlot].enemieType.ToString());
        Debug.Log(saveSlots[currSlot].difficulty.ToString());
        Debug.Log(saveSlots[currSlot].enemieKillCount.ToString());
        PlayerPrefs.Save();
    }

    public void deleteSlot(int slotInd)
    {
        // Only emptiness, kill count and progress are reset; zone, enemy type and difficulty keep
        // their old values in memory and in PlayerPrefs.
        saveSlots[slotInd].isEmpty = (int)GameStateIsEmpty.empty;
        saveSlots[slotInd].enemieKillCount = 0;
        saveSlots[slotInd].progress = 0;

        string key1 = isEmptyKey + slotInd.ToString();
        // The three keys are set here without calling PlayerPrefs.Save.
        PlayerPrefs.SetInt(key1, saveSlots[slotInd].isEmpty);

        string key5 = enemieKillCountKey + slotInd.ToString();
        PlayerPrefs.SetInt(key5, saveSlots[slotInd].enemieKillCount);

        string key6 = progressKey + slotInd.ToString();
        PlayerPrefs.SetInt(key6, saveSlots[slotInd].progress);
    }

    public void enemieKilled()
    {
        Debug.Log("enemieKilled" + currSlot);
        // The count is saved before the two manager singletons are called, so the kill stays
        // recorded even if one of those calls throws.
        saveSlots[currSlot].enemieKillCount++;

        string key5 = enemieKillCountKey + currSlot.ToString();
        PlayerPrefs.SetInt(key5, saveSlots[currSlot].enemieKillCount);
        PlayerPrefs.Save();

       PlayFabManager.Instance.incHighScoreHunter();
       SocialManager.Instance.PostToLeaderboardHunter();
    }

    public void initUnlockEnemiesZones()
    {
        //unlockEnemiesState
        int enemieCount = System.Enum.GetValues(typeof(GameSettings.GameStateEnemieType)).Length;
        unlockEnemiesState = new int[enemieCount];
        // The unlock states are 1 for unlocked, 0 for locked and 2 for the comingSoon entry. The
        // first enemy is always unlocked and the last is always 2, and neither is read from
        // PlayerPrefs.
        unlockEnemiesState[0] = 1;
        unlockEnemiesState[enemieCount - 1] = 2;

        // Only indices 1 to 5 of the seven enemy types come from stored keys.
        for (int i = 1; i < enemieCount - 1; i++)
        {
            string key1 = unlockEnemiesStateKey + i.ToString();
            if (PlayerPrefs.HasKey(key1))
            {
                unlockEnemiesState[i] = PlayerPrefs.GetInt(key1);
            }
            else
            {
                unlockEnemiesState[i] = 0;
            }
        }

        //====================================

        //unlockZonesState
        int zoneCount = System.Enum.GetValues(typeof(GameSettings.GameStateZoneInd)).Length;
        unlockZonesState = new int[zoneCount];
        unlockZonesState[0] = 1;
        // GameStateZoneInd has two members, so the array is {1, 2} and the loop below never runs.
        unlockZonesState[zoneCount-1] = 2;
        for (int i = 1; i < zoneCount - 1; i++)
        {
            string key1 = unlockZonesStateKey + i.ToString();
            if (PlayerPrefs.HasKey(key1))
            {
                unlockZonesState[i] = PlayerPrefs.GetInt(key1);
            }
            else
            {
                unlockZonesState[i] = 0;
            }
        }
        isInitUnlockZonesEnemies = true;
    }

    public void unlockEnemie(int enemieInd)
    {
        // The cast gives 1, the same value as the default-unlocked entry at index 0.
        unlockEnemiesState[enemieInd] = (int)GameStateIsEmpty.notEmpty;

        string key1 = unlockEnemiesStateKey + enemieInd.ToString();
        PlayerPrefs.SetInt(key1, unlockEnemiesState[enemieInd]);
        PlayerPrefs.Save();
    }

    public int getUnlockEnemies(int enemieInd)
    {
        // Loads the tables on first use if this is called before Awake.
        if (!isInitUnlockZonesEnemies)
        {
            initUnlockEnemiesZones();
        }

        return unlockEnemiesState[enemieInd];
    }

    public void unlockZone(int zoneInd)
    {
        // Writes 1 (unlocked). Index 0 is already 1 and index 1 is reset to 2 on the next
        // initUnlockEnemiesZones, so a stored zone key only takes effect for indices between the
        // first and the last.
        unlockZonesState[zoneInd] = (int)GameStateIsEmpty.notEmpty;

        string key1 = unlockZonesStateKey + zoneInd.ToString();
        PlayerPrefs.SetInt(key1, unlockZonesState[zoneInd]);
        PlayerPrefs.Save();
    }

    public int getUnlockZoneState(int zoneInd)
    {
        if (!isInitUnlockZonesEnemies)
        {
            initUnlockEnemiesZones();
        }

        return unlockZonesState[zoneInd];
    }
}
