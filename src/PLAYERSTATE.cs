/*
 * The player's auto-play state: standing, walking to a target or attacking it.
 */
public enum PLAYERSTATE
{
    IDLE,
    MOVE,
    ATTACK
}
