/*
 * Launches a pooled coin from the player's attack point; touching the Player-tagged object adds 2
 * gold, and a timer always returns the coin to the pool.
 */
using UnityEngine;

public class effect_field_coin_script : MonoBehaviour 
{
    // elements.
    Rigidbody2D object_coin;
    GameObject parents_object;
    Animator anim_get;
    CircleCollider2D object_coin_col;

    void OnEnable()
    {
        object_coin = this.gameObject.GetComponent<Rigidbody2D>();
        object_coin_col = this.gameObject.GetComponent<CircleCollider2D>();
        // A collected coin stays a trigger, so reuse must restore solid collision.
        object_coin_col.isTrigger = false;
        anim_get = this.gameObject.GetComponent<Animator>();

        var _new_pos = h.script._player.atk_spot.transform.position;
        this.gameObject.transform.position = _new_pos;
        object_coin.constraints = RigidbodyConstraints2D.None;
        object_coin.constraints = RigidbodyConstraints2D.FreezeRotation;
        object_coin.AddForce(new Vector2(Random.Range(-0.75f, 0.75f), 2f) * Random.Range(4.5f, 9.5f));
        // Fires 3.5 to 4.5 seconds after enabling, collected or not.
        this.Invoke("Destroy", Random.Range(3.5f, 4.5f));
    }

    // collision
    void OnCollisionEnter2D(Collision2D col) {
        if(col.gameObject.tag == "Player")
        {
            object_coin_col.isTrigger = true;
            // Holds the coin still while the "get" animation plays.
            object_coin.constraints = RigidbodyConstraints2D.FreezePosition;
            h.script._world.sound_play(17);
            anim_get.SetTrigger("get");
            h.script._world.gold += 2;
            h.script._world.check_moneyData();
        }
    }

    void Destroy()
    {
        h.script._objPool.Free(this.gameObject);
    }

    void OnDisable()
    {
        // Stops a pending Destroy from firing after the coin is reused.
        this.CancelInvoke();
    }
}
