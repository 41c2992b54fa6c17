/*
 * Data holder for one save slot's state, kept entirely as integers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveSlotState
{
    public int isEmpty;
    public int zoneInd;
    public int enemieType;
    public int difficulty;
    public int enemieKillCount;
    public int progress;
}
