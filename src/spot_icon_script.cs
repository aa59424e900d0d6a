/*
 * Player-tagged colliders entering this trigger copy spot_num and GPS_target into shared game
 * state, and leaving resets spot_stats.
 */
using UnityEngine;

public class spot_icon_script : MonoBehaviour
{
    public int spot_num;
    public int GPS_target;

    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.CompareTag("Player")){
            h.script._player.spot_stats = spot_num;
            h.script._world.playerGPS_target = GPS_target;
        }
    }

    void OnTriggerExit2D(Collider2D col){
        if(col.gameObject.CompareTag("Player")){
            // Only spot_stats resets to 0, so playerGPS_target keeps the value set on entry.
            h.script._player.spot_stats = 0;
        }
        
    }
}
