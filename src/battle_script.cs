/*
 * Battle panel labels; player_stats writes the player's level into battle_lv_text[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class battle_script : MonoBehaviour
{
    public Text[] battle_lv_text;
}
