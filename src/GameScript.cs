/*
 * Holds inspector-assigned references to the game's systems; Awake stores this instance in the
 * static h.script for global lookup.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 스크립트 접근 방법.
/// h.script._player.XXXXXXXX;
/// </summary>

public class GameScript : MonoBehaviour 
{
    public player _player;
    public world_stats _world;
    public all_stats _all_stats;
    public inven_stats _inven_stats;
    public player_stats _player_stats;
    public store_stats _store_stats;
    public quest_stats _quest;
    public battle_script _battle;
    public AD_script _AD;
    public ObjectPoolManager _objPool;
    public Tutorial_script _tuto;
    
    // 각종 스크립트 불러오기 처리.
    void Awake()
    {
        // Code that reads h.script before this Awake runs finds it unset.
        h.script = this;
    }
}
