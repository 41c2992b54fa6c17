using UnityEngine;

/// <summary>
/// On an enemy's collider (tag hitEnemieTag): an arrow's hit counts a kill and takes the enemy out
/// of play.
/// </summary>
public class ArrowHitEnemie : MonoBehaviour
{
    public void hitToMe()
    {
        GameSettings.Instance.enemieKilled();
        gameObject.SetActive(false);
    }
}
